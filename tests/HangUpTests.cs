/*
 * Tests the hang-up task dialog: its title rows, the default selection, the detail shown for the
 * clicked task, and the mask, help, close and return buttons. Checked lists the title rows whose
 * checkbox is ticked, and Details lists what contentAnchor holds. StartWith replaces the answer to
 * a named request with the given JSON before the app starts.
 */
using System.Linq;
using Xunit;

public class HangUpTests : GameTest
{
    static string[] Checked()
    {
        // The checkbox is a child of its titleN row, so transform.parent gives the row name.
        return Shell.Find("titleGrid").GetComponentsInChildren<UICheckbox>(false).Where(c => c.isChecked).Select(c => c.transform.parent.gameObject.name).ToArray();
    }

    static string[] Details()
    {
        return Shell.Find("EquipHangUp").GetComponent<EquipHangUpCtrl>().contentAnchor.Cast<UnityEngine.Transform>().Select(t => t.gameObject.name).ToArray();
    }

    [Fact]
    public void TheDialogListsTheTasksSelectsTheLowestIdAndShowsTheClickedTasksDetails()
    {
        Start();
        Run("open hangup");
        Assert.Equal("挂机任务", Text("titleLabel"));
        // Rows appear in the order title3, title1, title2, not by id, yet the default selection is
        // still the lowest id, title1.
        Assert.Equal(new[] { "title3", "title1", "title2" }, Children("titleGrid"));
        // In this data only title3 carries a red point.
        Assert.Equal(new[] { "nameLabel", "redPoint", "checkBox" }, Children("title3"));
        Assert.DoesNotContain("redPoint", Children("title1"));
        Assert.Equal(new[] { "title1" }, Checked());
        Assert.Equal(new[] { "task1" }, Details());
        Assert.Equal(new[] { "山林狩猎", "挂机2小时，获得装备材料。", "5", "2000" }, Labels("task1"));
        Run("click title2");
        Assert.Equal(new[] { "title2" }, Checked());
        Assert.Equal(new[] { "task2" }, Details());
        // Clicking the mask must not close this dialog.
        Run("send OnClickMask");
        Assert.True(Shown("EquipHangUp"));
        Run("send OnClickHelp");
        Assert.StartsWith("挂机任务：", Text("contentLabel"));
        Run("send OnClickClose", "send OnClickReturn");
        Assert.False(Shown("CommonDialogFrame"));
    }

    [Fact]
    public void AnAnswerWithNoTasksShowsAnEmptyListAndNoDetails()
    {
        // An empty all_task object must build no rows and no detail, and must not fail.
        StartWith("RequestAllEquipHangUpTask", "{\"all_task\": {}}");
        Run("open hangup");
        Assert.Empty(Children("titleGrid"));
        Assert.Empty(Details());
    }
}
