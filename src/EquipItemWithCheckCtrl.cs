/*
 * One meltable equip in the melt screen's grid. It holds the EquipFenjieCtrl and the equip, shows
 * the equip through an inner EquipItemCtrl, and reports a click to the melt screen. InitOrRefresh
 * can reuse the item for another equip.
 */
using UnityEngine;

/// <summary>
/// One meltable equip in the melt screen's bottom grid, named item plus its index; a click
/// chooses it.
/// </summary>
public class EquipItemWithCheckCtrl : MonoBehaviour
{
    public Transform equipAnchor;

    private EquipFenjieCtrl _parentCtrl;
    private EquipModel _equip;
    private EquipItemCtrl _equipItem;

    public static EquipItemWithCheckCtrl Show(EquipFenjieCtrl parentCtrl, Transform grid, EquipModel equip, int index, int addDepth)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipItemWithCheck")) as GameObject;
        // Padding to four digits keeps names in index order: index 3 gives "item0003".
        go.name = "item" + index.ToString("0000");
        Transform tr = go.transform;
        tr.parent = grid;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        EquipItemWithCheckCtrl ctrl = go.GetComponent<EquipItemWithCheckCtrl>();
        ctrl.InitOrRefresh(equip, parentCtrl, addDepth);
        return ctrl;
    }

    public void InitOrRefresh(EquipModel equip, EquipFenjieCtrl parentCtrl, int addDepth)
    {
        gameObject.SetActive(true);
        _equip = equip;
        _parentCtrl = parentCtrl;
        // Only the first call builds the inner item, so addDepth only takes effect then; later
        // calls refresh it in place.
        if (_equipItem == null)
        {
            _equipItem = EquipItemCtrl.Show(equip, equipAnchor, Vector3.zero, 1f, addDepth, true, false);
        }
        else
        {
            _equipItem.RefreshDataAndUI(equip, true, false);
        }
    }

    void OnClick()
    {
        // The melt screen gets the model this item currently holds.
        _parentCtrl.ChangeChoose(_equip);
    }
}
