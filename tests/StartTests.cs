/*
 * Checks the state the app loads at start: the player's level and a material count, the twelve
 * owned equips and which of them can be melted, and an equip in a ShiLi line-up.
 */
using System.Collections.Generic;
using DashFire;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void AppLoadsThePlayerTheOwnedEquipsAndTheShiLiLineUps()
    {
        Start();
        Assert.Equal(30, RoleData.Own().Lv);
        Assert.Equal(12, RoleData.Own().GetResource(AwardType.EquipCaiLiao, 1));
        // An empty except-list returns all twelve owned equips.
        Assert.Equal(12, EquipSystem.GetInstance().GetOwnEquipExceptList(new List<EquipModel>()).Count);
        // Excluding the meltable equips leaves peids 1 to 6, so the melt tests work on equips 7 to
        // 12.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, EquipSystem.GetInstance().GetOwnEquipExceptList(EquipSystem.GetInstance().getCanMeltEquips()).ConvertAll(e => e.peid));
        // For 201 in the groupYuanjun of line-up 1, the first equip is peid 4.
        Assert.Equal(4, ShiLiCardSystem.inst.dicShiliGroups[1].groupYuanjun.GetEquips(201)[0].peid);
    }
}
