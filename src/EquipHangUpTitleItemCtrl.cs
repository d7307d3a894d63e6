using UnityEngine;

public class EquipHangUpTitleData
{
    public int id;
    public string name;
    public int status;
    public bool redPoint;

    public EquipHangUpTitleData(int id, string name, int status, bool redPoint)
    {
        this.id = id;
        this.name = name;
        this.status = status;
        this.redPoint = redPoint;
    }
}

/// <summary>
/// One hang-up task's title, named title plus the task's id. Its checkbox is one of a radio group
/// of the grid's titles; checking it calls back with the id.
/// </summary>
public class EquipHangUpTitleItemCtrl : MonoBehaviour
{
    public UILabel nameLabel;
    public GameObject redPoint;
    public UICheckbox checkBox;

    public static EquipHangUpTitleItemCtrl Show(EquipHangUpTitleData data, Transform grid, int addDepth, CallBackInt callBack)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/Fengdi/EquipHangUpTitleItem")) as GameObject;
        go.name = "title" + data.id;
        Transform tr = go.transform;
        tr.parent = grid;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        EquipHangUpTitleItemCtrl ctrl = go.GetComponent<EquipHangUpTitleItemCtrl>();
        ctrl.nameLabel.text = data.name;
        ctrl.redPoint.SetActive(data.redPoint);
        ctrl.checkBox.radioButtonRoot = grid;
        ctrl.checkBox.onStateChange = delegate(bool isChecked)
        {
            if (isChecked)
            {
                callBack(data.id);
            }
        };
        return ctrl;
    }

    void OnClick()
    {
        checkBox.gameObject.SendMessage("OnClick");
    }
}
