/*
 * Tests drive the card-equip screen through the GameTest shell: each starts the app, issues text
 * commands with Run, and reads labels, child names and visibility back by object name. RightGrid
 * turns the right-hand grid into a list of equip names, so each test can compare the grid's
 * contents and order directly. The tests cover the slot and grid display, the used and unused
 * filter, the equips that line-up editors leave out, slot focus, and the refresh after
 * EquipInfoCtrl.onNeedReload reports a developed equip.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CardEquipTests : GameTest
{
    static List<string> RightGrid()
    {
        // GetComponentsInChildren(false) skips inactive objects, so items that a filter hid still
        // exist but are not counted, and the list follows hierarchy order.
        return Shell.Find("rightItemAnchor").GetComponentsInChildren<EquipItemCtrl>(false).Select(e => e.gameObject.name).ToList();
    }

    [Fact]
    public void TheScreenShowsTheCardsSlotsAndTheOwnedEquipsWithTheirCount()
    {
        Start();
        Run("open cardequip 1 101");
        Assert.Equal("装备库", Text("title"));
        // Six slots always exist; slot2 is empty here, and the focus test later relies on it being
        // the first empty slot.
        Assert.Equal(new[] { "slot0", "slot1", "slot2", "slot3", "slot4", "slot5" }, Children("leftItemAnchor"));
        Assert.Equal(new[] { "装备1 品质1 1阶", "Lv.1" }, Labels("slot0"));
        Assert.Equal(new[] { "空" }, Labels("slot2"));
        // Twelve items match the twelve owned equips that StartTests confirms, and the count label
        // shows that number over 250.
        Assert.Equal(12, RightGrid().Count);
        Assert.Equal("12/250", Text("equipCountLabel"));
        Assert.Equal("装备状态", Text("titleLabel"));
        Run("send OnClickHelp");
        Assert.StartsWith("为卡牌装备", Text("contentLabel"));
    }

    [Fact]
    public void TheFilterKeepsTheEquipsTheLineUpUsesOrDoesNotUseAndReusesItsItems()
    {
        Start();
        // btnItem0004 opens the filter frame, whose three choices are chooseItem0 to chooseItem2
        // in label order.
        Run("open cardequip 1 101", "click btnItem0004");
        Assert.Equal(new[] { "全部", "已使用", "未使用" }, Labels("EquipChooseFrame"));
        Run("click chooseItem1");
        Assert.False(Shown("EquipChooseFrame"));
        Assert.Equal("已使用", Text("titleLabel"));
        // In this data the used filter keeps equips 1 to 3, and the unused filter keeps the other
        // nine, 4 to 12.
        Assert.Equal(new[] { "equip1", "equip2", "equip3" }, RightGrid());
        Assert.Equal("3/250", Text("equipCountLabel"));
        Run("click btnItem0004", "click chooseItem2");
        Assert.Equal(new[] { "equip4", "equip5", "equip6", "equip7", "equip8", "equip9", "equip10", "equip11", "equip12" }, RightGrid());
        Run("click btnItem0004", "click chooseItem0");
        Assert.Equal(12, RightGrid().Count);
        // childCount includes inactive children, so exactly 12 children after three filter changes
        // means the grid reuses its item objects instead of adding new ones.
        Assert.Equal(12, Shell.Find("rightItemAnchor").transform.childCount);
        Assert.Equal("装备状态", Text("titleLabel"));
    }

    [Theory]
    [InlineData("scene ShiLiCardGroupEdit 1", new[] { 4, 5, 6 })]
    [InlineData("scene ShiLiCardGroupEdit 1 yuanjun", new[] { 1, 2, 3, 5, 6 })]
    [InlineData("scene ShiLiCardGroupEdit 2", new[] { 1, 2, 3, 4, 6 })]
    [InlineData("scene KuaFuCardGroupEdit 1", new[] { 8 })]
    [InlineData("scene KuaFuBeginbattle", new int[0])]
    public void InALineUpEditorTheEquipsOfTheOtherLineUpsAreLeftOut(string scene, int[] leftOut)
    {
        Start();
        Run(scene, "open cardequip 1 101");
        // The expected grid is equips 1 to 12 minus leftOut, in ascending order; for
        // "ShiLiCardGroupEdit 1" that is equip1 to equip3 and then equip7 to equip12, while
        // KuaFuBeginbattle leaves nothing out.
        List<string> expected = Enumerable.Range(1, 12).Except(leftOut).Select(p => "equip" + p).ToList();
        Assert.Equal(expected, RightGrid());
    }

    [Fact]
    public void ClickingASlotFocusesItAloneAndTheFirstEmptySlotIsFound()
    {
        Start();
        Run("open cardequip 1 101");
        Assert.False(Shown("changeEquipTip"));
        Run("click slot3");
        Assert.True(Shown("changeEquipTip"));
        // The focusMark child marks the focused slot, and clicking slot0 takes it away from slot3.
        Assert.Contains("focusMark", Children("slot3"));
        Run("click slot0");
        Assert.DoesNotContain("focusMark", Children("slot3"));
        CardEquipCtrl screen = Shell.Find("CardEquip").GetComponent<CardEquipCtrl>();
        Assert.Equal("slot0", screen.GetCurrFocusItem.gameObject.name);
        // slot3 is also empty, so returning slot2 shows that the empty-slot search starts from the
        // lowest slot.
        Assert.Equal("slot2", screen.GetAnNoEquipItem().gameObject.name);
    }

    [Fact]
    public void ADevelopedEquipRefreshesItsItemAndSlotAndTheConsumedOnesDisappear()
    {
        Start();
        Run("open cardequip 1 101");
        EquipModel developed = EquipSystem.GetInstance().GetOwnEquipByPeid(1);
        developed.equipLevel = 3;
        // The consumed list holds a null entry that the reload must tolerate; equip5 must leave
        // the grid, which leaves 11 items.
        EquipInfoCtrl.onNeedReload(developed, new List<EquipModel> { EquipSystem.GetInstance().GetOwnEquipByPeid(5), null });
        Assert.Equal(new[] { "装备1 品质1 1阶", "Lv.3" }, Labels("slot0"));
        // item0001 must be the grid entry of the developed equip, and its second active label
        // carries the level.
        Assert.Equal("Lv.3", Shell.Find("item0001").GetComponentsInChildren<UILabel>(false)[1].text);
        Assert.DoesNotContain("equip5", RightGrid());
        Assert.Equal(11, RightGrid().Count);
    }

    [Fact]
    public void ADevelopedEquipThatTheFilterLeftOutChangesNoOtherItem()
    {
        Start();
        Run("open cardequip 1 101", "click btnItem0004", "click chooseItem2");
        // With the unused filter on, neither equip1 nor equip2 is shown, so the reload must
        // neither add them nor remove any of the nine visible items.
        EquipInfoCtrl.onNeedReload(EquipSystem.GetInstance().GetOwnEquipByPeid(1), new List<EquipModel> { EquipSystem.GetInstance().GetOwnEquipByPeid(2) });
        Assert.Equal(new[] { "equip4", "equip5", "equip6", "equip7", "equip8", "equip9", "equip10", "equip11", "equip12" }, RightGrid());
    }
}
