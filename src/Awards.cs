/*
 * Award kinds, one award's type, amount and id, and the parser that turns an award string into
 * AwardData items.
 */
using System;
using System.Collections.Generic;

public enum AwardType
{
    Tongqian = 1,
    Soul = 2,
    Violesoul = 3,
    EquipCaiLiao = 4,
}

public enum AwardItemType
{
    TypeDefault,
}

public class AwardData
{
    public AwardType type;
    public int num;
    public int id;

    public AwardData(AwardType type, int num, int id = 0)
    {
        this.type = type;
        this.num = num;
        this.id = id;
    }
}

public class AwardSystem
{
    /// <summary>
    /// Reads "type,id,num;type,id,num"; "4,3,10" is 10 of equip material 3. An empty string gives
    /// an empty list.
    /// </summary>
    public static List<AwardData> GetAwardListByTypeIdAndNum(string awards)
    {
        List<AwardData> list = new List<AwardData>();
        foreach (string item in awards.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = item.Split(',');
            // The string gives id before num, while the constructor takes num before id, so
            // parts[2] is the amount. An item with fewer than three parts or a non-number throws.
            // An unnamed type number such as 9 is cast without a check.
            list.Add(new AwardData((AwardType)int.Parse(parts[0]), int.Parse(parts[2]), int.Parse(parts[1])));
        }
        return list;
    }
}
