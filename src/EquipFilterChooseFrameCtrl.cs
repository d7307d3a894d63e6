using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The options of one filter, a row each, named chooseItem plus the option's value; a choice
/// hides the frame and calls back with the value.
/// </summary>
public class EquipFilterChooseFrameCtrl : MonoBehaviour
{
    public UIGrid grid;

    private int _addDepth;
    private string _layer;
    private CallBackInt _callBack;
    private readonly List<EquipFilterChooseItemCtrl> _items = new List<EquipFilterChooseItemCtrl>();

    public static EquipFilterChooseFrameCtrl Show(Transform anchor, Vector3 pos, EquipFilterData data, int addDepth, string layer, CallBackInt callBack)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipChooseFrame")) as GameObject;
        Common.ChangeLayerTo(go.transform, layer);
        Common.AddDepthOfChilds(go, addDepth);
        EquipFilterChooseFrameCtrl ctrl = go.GetComponent<EquipFilterChooseFrameCtrl>();
        ctrl._addDepth = addDepth;
        ctrl._layer = layer;
        ctrl.InitAndRefresh(anchor, pos, data, callBack);
        return ctrl;
    }

    /// <summary>
    /// Moves the frame to the anchor; rows are reused by position and the surplus hidden.
    /// </summary>
    public void InitAndRefresh(Transform anchor, Vector3 pos, EquipFilterData data, CallBackInt callBack)
    {
        gameObject.SetActive(true);
        Transform tr = transform;
        tr.parent = anchor;
        tr.localPosition = pos;
        tr.localScale = Vector3.one;
        _callBack = callBack;
        int i = 0;
        foreach (KeyValuePair<int, string> option in data.filterValueAndDesc)
        {
            if (i < _items.Count)
            {
                _items[i].Refresh(option.Key, option.Value, onChoose);
            }
            else
            {
                _items.Add(EquipFilterChooseItemCtrl.Show(grid.transform, option.Key, option.Value, _addDepth, _layer, onChoose));
            }
            _items[i].gameObject.name = "chooseItem" + option.Key;
            i++;
        }
        for (; i < _items.Count; i++)
        {
            _items[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }

    void onChoose(int filterValue)
    {
        gameObject.SetActive(false);
        _callBack(filterValue);
    }
}
