/*
 * EquipModel reads one owned equip from the server's dictionary. EquipSystem is a single shared
 * instance holding the owned list, with lookup by peid, filtering and removal. getCanMeltEquips
 * gathers the equips of every ShiLi and KuaFu line-up and keeps the owned ones outside that set.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One owned equip, made from the server's data.
/// </summary>
public class EquipModel
{
    public class RarityInfo
    {
        public int rarity;
    }

    public int peid;
    public int rarity;
    public int grade;
    public int equipLevel;
    public RarityInfo rarityInfo;
    public int melt_violeSoul;
    public int melt_tongqian;
    public int melt_soul;

    public EquipModel(Dictionary<string, object> data)
    {
        // Convert.ToInt32 takes boxed numbers or numeric strings; a missing key throws.
        peid = Convert.ToInt32(data["peid"]);
        rarity = Convert.ToInt32(data["rarity"]);
        grade = Convert.ToInt32(data["grade"]);
        equipLevel = Convert.ToInt32(data["level"]);
        // rarityInfo copies rarity once and does not follow later changes to rarity.
        rarityInfo = new RarityInfo { rarity = rarity };
        melt_violeSoul = Convert.ToInt32(data["melt_violeSoul"]);
        melt_tongqian = Convert.ToInt32(data["melt_tongqian"]);
        melt_soul = Convert.ToInt32(data["melt_soul"]);
    }
}

/// <summary>
/// The player's owned equips.
/// </summary>
public class EquipSystem
{
    private static readonly EquipSystem _inst = new EquipSystem();
    private List<EquipModel> _ownEquips = new List<EquipModel>();

    public static EquipSystem GetInstance()
    {
        return _inst;
    }

    public void InitOwnEquips(List<object> datas)
    {
        // The whole list is replaced. An entry that is not a dictionary becomes null and throws in
        // the constructor.
        _ownEquips = datas.ConvertAll(data => new EquipModel(data as Dictionary<string, object>));
    }

    public EquipModel GetOwnEquipByPeid(int peid)
    {
        // Gives null for an unowned peid and the first match when peids repeat.
        return _ownEquips.Find(e => e.peid == peid);
    }

    /// <summary>
    /// Owned equips whose peid is not in the list.
    /// </summary>
    public List<EquipModel> GetOwnEquipExceptList(List<EquipModel> exceptList)
    {
        // Matching is by peid, not by reference, and null entries are skipped, so empty line-up
        // slots do no harm. Owned peids 1, 2 and 3 minus a list holding 2 and null give 1 and 3.
        return _ownEquips.FindAll(e => !exceptList.Exists(x => x != null && x.peid == e.peid));
    }

    /// <summary>
    /// Owned equips that no ShiLi or KuaFu line-up uses.
    /// </summary>
    public List<EquipModel> getCanMeltEquips()
    {
        List<EquipModel> used = new List<EquipModel>();
        foreach (ShiliGroupModel shili in ShiLiCardSystem.inst.dicShiliGroups.Values)
        {
            // Both groups of every ShiLi line-up count as used.
            used.AddRange(shili.groupNormal.GetEquipModelList());
            used.AddRange(shili.groupYuanjun.GetEquipModelList());
        }
        foreach (CardGroupModel group in KuaFuCardSystem.inst.dicKuaFuGroups.Values)
        {
            used.AddRange(group.GetEquipModelList());
        }
        return GetOwnEquipExceptList(used);
    }

    public void RemoveOwnEquipByPeid(int peid)
    {
        // Removes every owned equip with that peid.
        _ownEquips.RemoveAll(e => e.peid == peid);
    }
}
