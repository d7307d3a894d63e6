/*
 * Tests the melt screen: bottomGrid holds the meltable equips as item000N, choosing one moves it
 * to topGrid as equipN, centerGrid sums the yield of the chosen equips, and OnClickRonglian asks
 * for confirmation before melting. After a melt the equip is gone from the player and from the UI,
 * and an award modal shows what was gained.
 */
using Xunit;

public class MeltTests : GameTest
{
    [Fact]
    public void ChoosingAndMeltingAnEquipTakesItOutOfTheGridsAndShowsTheAwards()
    {
        Start();
        Run("open fenjie");
        // Six meltable equips, which are the twelve owned minus peids 1 to 6.
        Assert.Equal(new[] { "item0000", "item0001", "item0002", "item0003", "item0004", "item0005" }, Children("bottomGrid"));
        Assert.Equal("获得", Text("huode"));
        Run("click item0000");
        Assert.Equal("已选择:1", Text("chooseNum"));
        Assert.Equal(new[] { "equip7" }, Children("topGrid"));
        Run("send OnClickRonglian", "send OnClickOk");
        Assert.Null(EquipSystem.GetInstance().GetOwnEquipByPeid(7));
        Assert.DoesNotContain("equip7", Shell.Show());
        Assert.Empty(Children("centerGrid"));
        Assert.Equal(new[] { "获得奖励", "6", "1800", "20" }, Labels("AlertModal"));
    }

    [Fact]
    public void TakingTheMiddleEquipBackThenMeltingHidesEveryMeltedEquipAndANewChoiceShows()
    {
        Start();
        // item0000 always holds the first remaining candidate, so three clicks choose equip7,
        // equip8 and equip9, each one added at the front of topGrid.
        Run("open fenjie", "click item0000", "click item0000", "click item0000");
        Assert.Equal(new[] { "equip9", "equip8", "equip7" }, Children("topGrid"));
        // Putting equip8 back leaves equip7 and equip9 to melt; the two OnClickOk answer the
        // confirmation and then the award modal, and afterwards item0000 offers equip8 again.
        Run("click equip8", "send OnClickRonglian", "send OnClickOk", "send OnClickOk");
        Assert.Empty(Children("topGrid"));
        Assert.Equal("已选择:0", Text("chooseNum"));
        Run("click item0000");
        Assert.Equal(new[] { "equip8" }, Children("topGrid"));
    }

    [Fact]
    public void TheYieldSumsTheTableAndTheEquipsOwnMeltValuesAndTakingOneBackTakesAllOfItsYieldOff()
    {
        Start();
        // equip7: table 4,2,7;1,0,620 and 100 copper of its own; equip10: table 4,5,6;1,0,520, 100
        // copper, 25 violet soul and 10 soul.
        Run("open fenjie", "click item0000", "click item0002");
        Assert.Equal(new[] { "equip10", "equip7" }, Children("topGrid"));
        // Copper is 620 + 100 for equip7 plus 520 + 100 for equip10, which gives 1340; taking
        // equip7 back leaves 620, and its item 7 drops out of the list.
        Assert.Equal(new[] { "1340", "25", "10", "7", "6" }, Labels("centerGrid"));
        Run("click equip7");
        Assert.Equal(new[] { "equip10" }, Children("topGrid"));
        Assert.Equal(new[] { "620", "25", "10", "6" }, Labels("centerGrid"));
        // A taken-back equip returns to item0000, the front of the bottom grid.
        Assert.Equal("equip7", Shell.Find("item0000").GetComponentInChildren<EquipItemCtrl>().gameObject.name);
        Run("click equip10");
        Assert.Empty(Children("centerGrid"));
        Assert.Equal("一键全选", Text("btnChooseAllLabel"));
    }

    [Fact]
    public void ChooseAllMovesEveryEquipUpAndBackWithTheLabelSwitching()
    {
        Start();
        // Choose all moves all six equips up at once, and the button label switches until they are
        // all sent back.
        Run("open fenjie", "send OnClickChooseAll");
        Assert.Empty(Children("bottomGrid"));
        Assert.Equal(6, Children("topGrid").Count);
        Assert.Equal("已选择:6", Text("chooseNum"));
        Assert.Equal("一键取消", Text("btnChooseAllLabel"));
        Run("send OnClickChooseAll");
        Assert.Equal(6, Children("bottomGrid").Count);
        Assert.Empty(Children("topGrid"));
        Assert.Empty(Children("centerGrid"));
        Assert.Equal("一键全选", Text("btnChooseAllLabel"));
    }

    [Fact]
    public void MeltingAsksForAChoiceThenConfirmsWithTheHighRarityWarningAndSendsThePeids()
    {
        // The fixed answer makes the award modal show only 99.
        StartWith("RequestFenjieEquip", "{\"1,10,7\": {\"awards\": \"1,0,99\"}}");
        Run("open fenjie", "send OnClickRonglian");
        // With nothing chosen, melting shows a mini alert and no confirmation.
        Assert.Equal(new[] { "请先选择要熔炼的装备" }, Labels("AlertMini"));
        Run("click item0000");
        Run("send OnClickRonglian");
        Assert.Equal("确定要熔炼所选装备吗？", Labels("AlertModal")[0]);
        Run("send OnClickCancel", "click item0002", "send OnClickRonglian");
        // Adding item0002, which is equip10, puts the high-quality warning before the question.
        Assert.Equal("所选装备中有高品质装备！ 确定要熔炼所选装备吗？", Labels("AlertModal")[0]);
        Run("send OnClickOk");
        Assert.Equal(new[] { "获得奖励", "99" }, Labels("AlertModal"));
    }
}
