using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A row of filter buttons. FilterResult takes the list from onBeforeFilterResult through each
/// filter's method, named by its filterMethodName, and hands the result to onFilterResult.
/// </summary>
public class EquipFilterCtrl : MonoBehaviour
{
    public static Func<List<EquipModel>> onBeforeFilterResult;
    public static Action<List<EquipModel>> onFilterResult;

    public UIGrid grid;
    /// <summary>
    /// The line-up that FilterByUseStatus asks about; null counts as using nothing.
    /// </summary>
    public CardGroupModel group;
    private List<EquipFilterData> _datas;

    /// <summary>
    /// The choose frame shared by the buttons, made by the first one clicked.
    /// </summary>
    public EquipFilterChooseFrameCtrl FrameCtrl { get; set; }

    public static EquipFilterCtrl Show(Transform anchor, List<EquipFilterData> datas, int addDepth, string layer, bool isSorted, float cellWidth)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipFilter")) as GameObject;
        Transform tr = go.transform;
        Common.ChangeLayerTo(tr, layer);
        tr.parent = anchor;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        EquipFilterCtrl ctrl = go.GetComponent<EquipFilterCtrl>();
        ctrl._datas = datas;
        ctrl.grid.sorted = isSorted;
        ctrl.grid.cellWidth = cellWidth;
        if (datas != null)
        {
            foreach (EquipFilterData data in datas)
            {
                EquipFilterBtnCtrl.Show(ctrl.grid.transform, ctrl, data, addDepth, layer, filterValue => ctrl.FilterResult());
            }
        }
        ctrl.grid.Reposition();
        return ctrl;
    }

    public void FilterResult()
    {
        if (onBeforeFilterResult == null || onFilterResult == null)
        {
            return;
        }
        List<EquipModel> list = onBeforeFilterResult();
        if (_datas != null)
        {
            foreach (EquipFilterData data in _datas)
            {
                MethodInfo method = GetType().GetMethod(data.filterMethodName, BindingFlags.Instance | BindingFlags.NonPublic);
                list = (List<EquipModel>)method.Invoke(this, new object[] { list, data.currfilterValue });
            }
        }
        onFilterResult(list);
    }

    /// <summary>
    /// 0 keeps all, 1 keeps the equips that group uses, 2 those it does not use.
    /// </summary>
    List<EquipModel> FilterByUseStatus(List<EquipModel> list, int filterValue)
    {
        if (filterValue == 0)
        {
            return list;
        }
        List<EquipModel> used = group != null ? group.GetEquipModelList() : new List<EquipModel>();
        return list.FindAll(e => used.Exists(u => u.peid == e.peid) == (filterValue == 1));
    }
}
