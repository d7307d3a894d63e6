/*
 * Builds one award icon prefab under a parent, puts its whole subtree on the named layer, and sets
 * its position, uniform scale and widget depths. It then fills the icon and amount from an
 * AwardData. ShowCost is the plain form: at the origin, scale 1, Default layer.
 */
using UnityEngine;

/// <summary>
/// One award's icon and amount.
/// </summary>
public class AwardItemUICtrl : MonoBehaviour
{
    public UITexture icon;
    public UILabel numLabel;

    public static GameObject Show(AwardData award, GameObject parentGo, Vector3 pos, int addDepth, float scale, bool isShowName, string layer, AwardItemType itemType = AwardItemType.TypeDefault, bool isShowTip = false)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/Common/AwardItem")) as GameObject;
        Transform tr = go.transform;
        // The layer is applied before parenting and covers inactive children too.
        Common.ChangeLayerTo(tr, layer);
        tr.parent = parentGo.transform;
        tr.localPosition = pos;
        tr.localScale = new Vector3(scale, scale, scale);
        Common.AddDepthOfChilds(go, addDepth);
        go.GetComponent<AwardItemUICtrl>().RefreshAwardItemByData(award);
        return go;
    }

    public static GameObject ShowCost(AwardData award, GameObject parentGo)
    {
        return Show(award, parentGo, Vector3.zero, 0, 1f, false, "Default");
    }

    /// <summary>
    /// An amount of -1 shows the icon alone.
    /// </summary>
    public void RefreshAwardItemByData(AwardData award)
    {
        gameObject.SetActive(true);
        // The enum prints by name: type Tongqian with id 0 loads "Icon/Award/Tongqian_0.png".
        TextureLoader.BeginLoad(icon.gameObject, "Icon/Award/" + award.type + "_" + award.id + ".png");
        numLabel.text = award.num == -1 ? string.Empty : award.num.ToString();
    }
}
