/*
 * Show instantiates the card screen and builds the equip screen under its equipAnchor, passing the
 * line-up, its type, a depth offset of 0 and the screen's own LoadCard.
 */
using UnityEngine;

/// <summary>
/// The card screen: the card beside its equip screen.
/// </summary>
public class CardInfoBehaviour : MonoBehaviour
{
    public Transform equipAnchor;
    public LoadCard loadCard;

    public static CardInfoBehaviour Show(CardModel cm, CardGroupModel group, GroupModelType groupType)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/CardInfo/CardInfo")) as GameObject;
        CardInfoBehaviour ctrl = go.GetComponent<CardInfoBehaviour>();
        CardEquipCtrl.Show(ctrl, ctrl.equipAnchor, cm, group, groupType, 0, ctrl.loadCard);
        return ctrl;
    }
}
