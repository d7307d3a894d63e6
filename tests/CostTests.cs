/*
 * Tests the develop-cost panel opened with "open cost", whose cost string has entries separated by
 * ';', each a comma-separated triple that AwardSystem.GetAwardListByTypeIdAndNum parses. Counts
 * reads the number label of each active EquipCostItemCtrl in the grid. refreshUI is then called
 * directly to check that the grid grows, shrinks and hides when it gets null.
 */
using System.Linq;
using Xunit;

public class CostTests : GameTest
{
    static string[] Counts()
    {
        return Shell.Find("grid").GetComponentsInChildren<EquipCostItemCtrl>(false).Select(c => c.numLabel.text).ToArray();
    }

    [Fact]
    public void ThePanelShowsEachCostAndTheConsumedEquipAndRefreshesWithMoreFewerOrNoCosts()
    {
        Start();
        Run("open cost 4,1,5;1,0,3000");
        Assert.Equal("消耗", Text("title"));
        // Type-4 entries show the amount owned over the amount needed, inside a color tag: 12
        // owned against 5 needed is green. Other types show only the plain amount.
        Assert.Equal(new[] { "[00da00]12[-]/5", "3000" }, Counts());
        // The award icons' own number labels stay empty, because the amount is shown in the cost
        // item's label.
        Assert.Equal(new[] { "", "" }, Shell.Find("grid").GetComponentsInChildren<AwardItemUICtrl>(false).Select(a => a.numLabel.text));
        Assert.False(Shown("costEquip"));
        // Without a consumed-equip row the title sits at y 68; once the row shows, the title moves
        // up to 100.
        Assert.Equal(68f, Shell.Find("costTitle").transform.localPosition.y);
        // The trailing arguments bring in the consumed-equip row, which shows equip3 and 1/2.
        Run("open cost 4,1,5 3 2");
        Assert.True(Shown("costEquip"));
        Assert.True(Shown("equip3"));
        Assert.Equal("1/2", Text("costEquipLabel"));
        Assert.Equal(100f, Shell.Find("costTitle").transform.localPosition.y);

        EquipDevelopCostCtrl panel = Shell.Find("EquipDevelopCost").GetComponent<EquipDevelopCostCtrl>();
        panel.refreshUI(AwardSystem.GetAwardListByTypeIdAndNum("1,0,10;2,0,20;3,0,30"));
        Assert.Equal(new[] { "10", "20", "30" }, Counts());
        // A direct refreshUI rebuilds the cost list and hides the consumed-equip row that the
        // second open had shown.
        Assert.False(Shown("costEquip"));
        panel.refreshUI(AwardSystem.GetAwardListByTypeIdAndNum("2,0,7"));
        Assert.Equal(new[] { "7" }, Counts());
        panel.refreshUI(null);
        Assert.False(Shown("grid"));
    }

    [Fact]
    public void AnEquipMaterialIsRedWhenThePlayerOwnsFewerThanNeededAndGreenOtherwise()
    {
        Start();
        Run("open cost 4,3,9;4,3,8;4,9,1");
        // An entry is red only when the amount owned is below the amount needed: 8 of 9 is red, 8
        // of 8 is green, and 0 of 1 is red for an id the player has none of.
        Assert.Equal(new[] { "[FF0000]8[-]/9", "[00da00]8[-]/8", "[FF0000]0[-]/1" }, Counts());
    }
}
