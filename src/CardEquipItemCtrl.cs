using UnityEngine;

/// <summary>
/// One owned equip in the card equip screen's right grid, marked when its line-up uses it.
/// </summary>
public class CardEquipItemCtrl : MonoBehaviour
{
    public Transform equipAnchor;
    public UILabel usedLabel;

    private CardGroupModel _group;
    private int _addDepth;
    private EquipItemCtrl _equipItem;

    public static CardEquipItemCtrl Show(CardEquipCtrl parentCtrl, Transform grid, EquipModel equip, CardGroupModel group, CardModel card, int addDepth, int index)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/CardInfo/CardEquipItem")) as GameObject;
        Transform tr = go.transform;
        tr.parent = grid;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        CardEquipItemCtrl ctrl = go.GetComponent<CardEquipItemCtrl>();
        ctrl._group = group;
        ctrl._addDepth = addDepth;
        ctrl.RefreshUi(equip, index);
        return ctrl;
    }

    /// <summary>
    /// The item is named item plus its index in four digits; index -1 keeps its name and place.
    /// </summary>
    public void RefreshUi(EquipModel equip, int index)
    {
        gameObject.SetActive(true);
        if (index != -1)
        {
            gameObject.name = "item" + index.ToString("0000");
        }
        if (_equipItem == null)
        {
            _equipItem = EquipItemCtrl.Show(equip, equipAnchor, Vector3.zero, 1f, _addDepth, true, false);
        }
        else
        {
            _equipItem.RefreshDataAndUI(equip, true, false);
        }
        bool isUsed = _group != null && _group.GetEquipModelList().Exists(e => e.peid == equip.peid);
        usedLabel.text = isUsed ? Strings._(Strings.EquipUsed) : string.Empty;
    }
}
