using System;
using System.Collections.Generic;
using System.Linq;

public enum GroupModelType
{
    Normal,
    Yuanjun,
    KuaFu,
}

public class CardModel
{
    public int pcId;

    public CardModel(int pcId)
    {
        this.pcId = pcId;
    }
}

/// <summary>
/// One line-up: its number and, per card, the equips on its slots.
/// </summary>
public class CardGroupModel
{
    public int num;
    private readonly Dictionary<int, EquipModel[]> _equips = new Dictionary<int, EquipModel[]>();

    /// <summary>
    /// From the server's line-up: "cards" maps each card's pcId to the peids on its slots, 0 for an
    /// empty slot.
    /// </summary>
    public CardGroupModel(Dictionary<string, object> data)
    {
        num = Convert.ToInt32(data["num"]);
        foreach (KeyValuePair<string, object> card in (Dictionary<string, object>)data["cards"])
        {
            EquipModel[] slots = new EquipModel[DataDef.kMaxEquipCount];
            List<object> peids = (List<object>)card.Value;
            for (int i = 0; i < peids.Count && i < slots.Length; i++)
            {
                slots[i] = EquipSystem.GetInstance().GetOwnEquipByPeid(Convert.ToInt32(peids[i]));
            }
            _equips[int.Parse(card.Key)] = slots;
        }
    }

    /// <summary>
    /// The card's slots, kMaxEquipCount long, or null for a card not in the line-up.
    /// </summary>
    public EquipModel[] GetEquips(int pcId)
    {
        EquipModel[] slots;
        return _equips.TryGetValue(pcId, out slots) ? slots : null;
    }

    public List<EquipModel> GetEquipModelList()
    {
        return _equips.Values.SelectMany(slots => slots).Where(e => e != null).ToList();
    }
}

public class ShiliGroupModel
{
    public CardGroupModel groupNormal;
    public CardGroupModel groupYuanjun;
}

public class ShiLiCardSystem
{
    public static readonly ShiLiCardSystem inst = new ShiLiCardSystem();
    public Dictionary<int, ShiliGroupModel> dicShiliGroups = new Dictionary<int, ShiliGroupModel>();

    /// <summary>
    /// Each of the server's ShiLi line-ups holds a "normal" and a "yuanjun" group; they are kept by
    /// the normal group's number.
    /// </summary>
    public void Init(List<object> datas)
    {
        dicShiliGroups.Clear();
        foreach (Dictionary<string, object> data in datas)
        {
            ShiliGroupModel shili = new ShiliGroupModel();
            shili.groupNormal = new CardGroupModel((Dictionary<string, object>)data["normal"]);
            shili.groupYuanjun = new CardGroupModel((Dictionary<string, object>)data["yuanjun"]);
            dicShiliGroups[shili.groupNormal.num] = shili;
        }
    }
}

public class KuaFuCardSystem
{
    public static readonly KuaFuCardSystem inst = new KuaFuCardSystem();
    public Dictionary<int, CardGroupModel> dicKuaFuGroups = new Dictionary<int, CardGroupModel>();

    /// <summary>
    /// Fills the groups from the server's answer, then calls onOk; with no answer calls onFail.
    /// </summary>
    public void RequestKuaFuCards(CallBackDic onOk, CallBackDic onFail)
    {
        DataHelper.GetInstance().RequestCommon(CommonReqType.RequestKuaFuCards, false, string.Empty, (m, s, rst) =>
        {
            if (rst == null)
            {
                if (onFail != null)
                {
                    onFail(rst);
                }
                return;
            }
            dicKuaFuGroups.Clear();
            foreach (Dictionary<string, object> data in (List<object>)rst["groups"])
            {
                CardGroupModel group = new CardGroupModel(data);
                dicKuaFuGroups[group.num] = group;
            }
            if (onOk != null)
            {
                onOk(rst);
            }
        });
    }
}
