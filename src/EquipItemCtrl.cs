/*
 * Builds one equip item from a prefab at a position, scale and depth shift. RefreshDataAndUI then
 * sets its name, icon, text, level and check mark from an EquipModel. The same item can be
 * refreshed with another equip later. A click hands the item's GameObject to onSelect, and holders
 * read the model back through getCurEquip.
 */
using UnityEngine;

/// <summary>
/// One equip's icon, text and level, named after its peid; a click hands the item to onSelect.
/// </summary>
public class EquipItemCtrl : MonoBehaviour
{
    public UITexture icon;
    public UILabel infoLabel;
    public UILabel levelLabel;
    public GameObject checkMark;

    private EquipModel _equip;
    private CallBackGameObject _onSelect;

    public static EquipItemCtrl Show(EquipModel equip, Transform parent, Vector3 pos, float scale, int addDepth, bool isShowLevel, bool isChecked, CallBackGameObject onSelect = null)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipItem")) as GameObject;
        Transform tr = go.transform;
        tr.parent = parent;
        tr.localPosition = pos;
        tr.localScale = new Vector3(scale, scale, scale);
        Common.AddDepthOfChilds(go, addDepth);
        EquipItemCtrl ctrl = go.GetComponent<EquipItemCtrl>();
        ctrl._onSelect = onSelect;
        ctrl.RefreshDataAndUI(equip, isShowLevel, isChecked);
        return ctrl;
    }

    public void RefreshDataAndUI(EquipModel equip, bool isShowLevel, bool isChecked)
    {
        gameObject.SetActive(true);
        _equip = equip;
        // The name follows the equip: peid 17 gives "equip17", and the name changes when the item
        // is refreshed.
        gameObject.name = "equip" + equip.peid;
        // Rarity 3 and grade 2 load "Icon/Equip/equip_3_2.png".
        TextureLoader.BeginLoad(icon.gameObject, "Icon/Equip/equip_" + equip.rarity + "_" + equip.grade + ".png");
        // The EquipInfo text gets peid, rarity and grade as placeholders 0, 1 and 2.
        infoLabel.text = string.Format(Strings._(Strings.EquipInfo), equip.peid, equip.rarity, equip.grade);
        levelLabel.text = "Lv." + equip.equipLevel;
        // The level text is written even when it is hidden, so showing it later needs no refresh.
        levelLabel.gameObject.SetActive(isShowLevel);
        checkMark.SetActive(isChecked);
    }

    public EquipModel getCurEquip()
    {
        return _equip;
    }

    void OnClick()
    {
        if (_onSelect != null)
        {
            // Only the GameObject is passed; receivers get the model through getCurEquip.
            _onSelect(gameObject);
        }
    }
}
