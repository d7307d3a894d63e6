/*
 * Shows one development cost entry: an award icon and a count label. Show instantiates the entry,
 * and InitAndRefresh can be called again on the same instance to show another cost. Later calls
 * reuse the icon control created by the first call.
 */
using UnityEngine;
using DashFire;

public class EquipCostItemCtrl : MonoBehaviour
{
    public UILabel numLabel;
    public GameObject awardAnchor;

    private AwardData _award;
    private int _addDepth;

    private AwardItemUICtrl _awardItemCtrl = null;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public static EquipCostItemCtrl Show(Transform parent, AwardData award, int addDepth)
    {
        GameObject go = GameObject.Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipCostItem")) as GameObject;
        Transform goTransform = go.transform;
        goTransform.parent = parent;
        goTransform.localPosition = Vector3.zero;
        goTransform.localScale = Vector3.one;
        EquipCostItemCtrl costCtrl = go.GetComponent<EquipCostItemCtrl>();
        Common.AddDepthOfChilds(go, addDepth);
        costCtrl.InitAndRefresh(award, addDepth);
        return costCtrl;
    }

    /// <summary>
    /// Reactivates the object, because a parent list may have hidden it. The icon is created under
    /// awardAnchor on the first call and refreshed on later calls.
    /// </summary>
    public void InitAndRefresh(AwardData award, int addDepth)
    {
        gameObject.SetActive(true);
        _award = award;
        _addDepth = addDepth;
        if (_awardItemCtrl == null)
        {

            GameObject iconObj = AwardItemUICtrl.Show(new AwardData(award.type, -1, _award.id),
                                        awardAnchor, Vector3.zero, _addDepth + 10, 0.4f, false, "Default");
            _awardItemCtrl = iconObj.GetComponent<AwardItemUICtrl>();

        }
        else
        {
            _awardItemCtrl.gameObject.SetActive(true);
            _awardItemCtrl.RefreshAwardItemByData(new AwardData(award.type, -1, _award.id));
        }
        setValue();
    }

    /// <summary>
    /// Material costs show owned/needed, with the owned count in NGUI red when short and green
    /// otherwise. For example, owning 3 of 5 gives a red 3 followed by "/5". Any other award type
    /// shows only the needed amount.
    /// </summary>
    void setValue()
    {
        if (_award.type == AwardType.EquipCaiLiao)
        {
            int ownCount = RoleData.Own().GetResource(_award.type, _award.id); 
            if (ownCount < _award.num )
            {
                numLabel.text = "[FF0000]" + ownCount + "[-]/" + _award.num;
            }
            else
            {
                numLabel.text = "[00da00]" + ownCount + "[-]/" + _award.num;
            }
        }
        else
        {
            numLabel.text = _award.num + string.Empty;
        }
    }
}
