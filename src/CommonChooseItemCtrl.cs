/*
 * Creates and redraws one selectable list entry that shows an IdAndDescItemData's desc and hands
 * that data to a callback when clicked.
 */
using UnityEngine;

public class CommonChooseItemCtrl : MonoBehaviour
{
    public UILabel title;
    IdAndDescItemData _curData;

    CallBackIntAndDesc _callBack;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Instantiates the prefab and moves it to the named layer. It then parents it with zero
    /// position and unit scale, raises child depths by addDepth, stores the callback and draws the
    /// data.
    /// </summary>
    public static CommonChooseItemCtrl Show(Transform parent, IdAndDescItemData data, int addDepth,string layer, CallBackIntAndDesc callBack)
    {
        GameObject csGO = GameObject.Instantiate(Resources.Load("ScenePrefabs/Common/CommonChooseItem")) as GameObject;
        Transform transform = csGO.transform;
        Common.ChangeLayerTo(transform, layer);
        transform.parent = parent;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        Common.AddDepthOfChilds(csGO, addDepth);
        CommonChooseItemCtrl ctrl = csGO.GetComponent<CommonChooseItemCtrl>();
        ctrl.init(data, callBack);
        return ctrl;
    }
    void init(IdAndDescItemData data, CallBackIntAndDesc callBack)
    {
        _callBack = callBack; 
        Refresh(data);
    }
    public void Refresh(IdAndDescItemData data)
    {
        // Reactivates the object, so a pooled entry hidden earlier can be reused through Refresh.
        gameObject.SetActive(true);
        _curData = data;
        // Names the object from id + 1 padded to four digits, e.g. id 4 gives "item0005".
        gameObject.name = "item" + (data.id + 1).ToString("#0000");
        title.text = data.desc;
    }
    void OnClick()
    {
        // Nothing is sent until both a callback and data have been set.
        if (_callBack != null && _curData != null)
        {
            _callBack(_curData);
        }
    }

}
