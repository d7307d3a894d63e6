/*
 * One slot of a card's equip list, built from a prefab under a grid and tied to the CardEquipCtrl
 * that owns the list. An empty slot shows the NoEquip text, and a filled one shows an
 * EquipItemCtrl under equipAnchor. Every slot starts unfocused. A click marks it focused and
 * reports it to the controller.
 */
using UnityEngine;

/// <summary>
/// One equip slot of the card, named slot plus its index, empty or holding an equip; a click
/// focuses it.
/// </summary>
public class CardEquipLoadItemCtrl : MonoBehaviour
{
    public Transform equipAnchor;
    public UILabel emptyLabel;
    public GameObject focusMark;

    private CardEquipCtrl _equipCtrl;
    private EquipModel _equip;
    private EquipItemCtrl _equipItem;

    public static CardEquipLoadItemCtrl Show(CardInfoBehaviour cardInfo, CardEquipCtrl equipCtrl, Transform grid, CardGroupModel group, GroupModelType groupType, CardModel card, EquipModel equip, int slot, int addDepth)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/CardInfo/CardEquipLoadItem")) as GameObject;
        // Slot 0 is named "slot0", which is the name Shell's click command finds.
        go.name = "slot" + slot;
        Transform tr = go.transform;
        tr.parent = grid;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        CardEquipLoadItemCtrl ctrl = go.GetComponent<CardEquipLoadItemCtrl>();
        ctrl._equipCtrl = equipCtrl;
        ctrl._equip = equip;
        ctrl.emptyLabel.text = Strings._(Strings.NoEquip);
        ctrl.emptyLabel.gameObject.SetActive(equip == null);
        if (equip != null)
        {
            // The inner item gets no onSelect, so a click on it does nothing; only the slot's own
            // OnClick focuses the slot.
            ctrl._equipItem = EquipItemCtrl.Show(equip, ctrl.equipAnchor, Vector3.zero, 1f, addDepth, true, false);
        }
        ctrl.FocusThis(false);
        return ctrl;
    }

    public bool isCurrNoEquip
    {
        get { return _equip == null; }
    }

    public EquipModel GetCurrModel
    {
        get { return _equip; }
    }

    /// <summary>
    /// Shows the slot's equip again after it was developed.
    /// </summary>
    public void RefreshUIWhenModelUp()
    {
        // _equipItem exists only if the slot was built with an equip; on an empty slot this
        // throws.
        _equipItem.RefreshDataAndUI(_equip, true, false);
    }

    public void FocusThis(bool isFocus)
    {
        focusMark.SetActive(isFocus);
    }

    void OnClick()
    {
        FocusThis(true);
        // The mark is set before the controller hears of the change.
        _equipCtrl.FocusNewItem(this);
    }
}
