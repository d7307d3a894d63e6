/*
 * Displays the cost of developing an equip: a grid of EquipCostItemCtrl entries, one per
 * AwardData, plus an optional equip that is also consumed, shown with owned/needed counts. Show
 * builds the grid through init; refreshUI later reuses the same grid controls, creating only the
 * extra ones needed and hiding the surplus. setTitlePosition runs on both paths and moves the cost
 * title depending on whether a cost equip is given.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DashFire;



/// <summary>
/// Holds the equip required as a development cost, with how many are needed and how many the player
/// owns; the counts are shown as "owned/needed".
/// </summary>
public class CostEquipInfo
{
    public EquipModel costEquip;
    public int needCount;
    public int ownCount;

    public CostEquipInfo(EquipModel costEquip, int needCount, int ownCount)
    {
        this.costEquip = costEquip;
        this.needCount = needCount;
        this.ownCount = ownCount;
    }
}
public class EquipDevelopCostCtrl : MonoBehaviour {

    public UIGrid grid;
    public GameObject costTitle;
    public GameObject costEquip;
    public GameObject costEquipAnchor;
    public UILabel title;
    public UILabel costEquipLabel;
    /// <summary>
    /// Pooled cost item controls in grid order; the pool grows but never shrinks, and extra entries
    /// are hidden.
    /// </summary>
    private List<EquipCostItemCtrl> _costCtrls;
    private int _addDepth;

    private Transform _gridTransform;//EquipCostItemCtrl's parent

    private CostEquipInfo _costEquipInfo = null;
    private EquipItemCtrl _costEquipCtrl = null;//材料区域装备

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Instantiates the prefab under parent with zero position and unit scale, raises child depths,
    /// and builds one cost item per entry of costs. Passing null for costEquipInfo hides the equip
    /// area.
    /// </summary>
    public static EquipDevelopCostCtrl Show(Transform parent, List<AwardData> costs,CostEquipInfo costEquipInfo = null, int addDepth = 0)
    {
        GameObject go = GameObject.Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipDevelopCost")) as GameObject;
        Transform goTransform = go.transform;
        goTransform.parent = parent;
        goTransform.localPosition = Vector3.zero;
        goTransform.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        EquipDevelopCostCtrl ctrl = go.GetComponent<EquipDevelopCostCtrl>();

        ctrl.init(costs,costEquipInfo,addDepth);
        return ctrl;
    }

    void init(List<AwardData> costs,CostEquipInfo costEquipInfo, int addDepth)
    {

        setTitlePosition(costEquipInfo);
        
        _addDepth = addDepth;
        _costEquipInfo = costEquipInfo;
        _gridTransform = grid.transform;

        _costCtrls = new List<EquipCostItemCtrl>();
        for (int i = 0; i < costs.Count; i++)
        {
            EquipCostItemCtrl itemCtrl = EquipCostItemCtrl.Show(_gridTransform, costs[i], _addDepth);
            _costCtrls.Add(itemCtrl);
        }


        // Asks the grid to lay out the newly created items.
        grid.repositionNow = true;
    }


    /// <summary>
    /// Reuses pooled controls by position. Example: with 3 controls and 5 costs, 3 are refreshed
    /// and 2 created; with 3 controls and 2 costs, 2 are refreshed and 1 hidden. A null costs list
    /// logs an error and hides the whole grid, which the next non-null call shows again.
    /// </summary>
    public void refreshUI(List<AwardData> costs, CostEquipInfo costEquipInfo = null)
    {
        // The title and equip area are updated before the null check, so they change even when
        // costs is null.
        setTitlePosition(costEquipInfo);
        if (costs == null)
        {
            Debug.LogError("Costs is Null");
            grid.gameObject.SetActive(false);
            return;
        }
        grid.gameObject.SetActive(true);
        if (costs.Count >= _costCtrls.Count)
        {
            for (int i = 0; i < _costCtrls.Count; i++)
            {
                _costCtrls[i].InitAndRefresh(costs[i], _addDepth);
            }
            for (int i = _costCtrls.Count; i < costs.Count; i++)
            {
                EquipCostItemCtrl itemCtrl = EquipCostItemCtrl.Show(_gridTransform, costs[i], _addDepth);
                _costCtrls.Add(itemCtrl);
            }
        }
        else
        {
            for (int i = 0; i < costs.Count; i++)
            {
                _costCtrls[i].InitAndRefresh(costs[i], _addDepth);
            }
            for (int i = costs.Count; i < _costCtrls.Count; i++)
            {
                _costCtrls[i].gameObject.SetActive(false);
            }
        }
        grid.repositionNow = true;


    }


    /// <summary>
    /// Without a cost equip, the title sits at y 68 and the equip area is hidden. With one, the
    /// title moves to y 100 and the equip area is shown; its EquipItemCtrl is created on first use
    /// and refreshed afterwards. For example, needing 2 while owning 1 sets the label to "1/2".
    /// </summary>
    void setTitlePosition(CostEquipInfo costEquipInfo)
    {
        title.text = Strings._(Strings.CostLabel);
        if (costEquipInfo==null)
        {
            costTitle.transform.localPosition = new Vector3(0f, 68f, 0f);
            costEquip.SetActive(false);
        }
        else
        {
            costTitle.transform.localPosition = new Vector3(0f, 100, 0f);
            costEquip.SetActive(true);
            if (_costEquipCtrl == null)
            {
                _costEquipCtrl = EquipItemCtrl.Show(costEquipInfo.costEquip,costEquipAnchor.transform, Vector3.zero, 0.6f, 10,false,false);
            }else
            {
                this._costEquipCtrl.RefreshDataAndUI(costEquipInfo.costEquip, false,false);
            }
            this.costEquipLabel.text = costEquipInfo.ownCount + "/" + costEquipInfo.needCount;
        }
    }

}
