/*
 * Tests two small controls: a description popup that is closed and opened again with new text, and
 * a choose row that reports its data through a callback. The row is created directly with
 * CommonChooseItemCtrl.Show instead of through a Run command.
 */
using UnityEngine;
using Xunit;

public class SmallControlTests : GameTest
{
    [Fact]
    public void TheDescriptionPopupShowsHidesAndShowsAgainWithNewText()
    {
        Start();
        Run("open desc 第一段说明");
        Assert.Equal("第一段说明", Text("descLabel"));
        Run("send OnClose");
        Assert.False(Shown("ShowDesc"));
        Run("open desc 第二段说明");
        Assert.Equal("第二段说明", Text("descLabel"));
        // Reopening reuses the popup, so exactly one ShowDesc root exists.
        Assert.Single(Host.Roots, root => root.name == "ShowDesc");
    }

    [Fact]
    public void TheChooseRowIsNamedAfterItsIdAndHandsItsDataToTheCallback()
    {
        Start();
        IdAndDescItemData chosen = null;
        // The row's name uses id + 1: id 6 gives item0007, and clicking it hands the same id and
        // desc to the callback.
        CommonChooseItemCtrl.Show(null, new IdAndDescItemData(6, "选项七"), 0, "Default", data => chosen = data);
        Assert.Equal("选项七", Text("title"));
        Run("click item0007");
        Assert.Equal(6, chosen.id);
        Assert.Equal("选项七", chosen.desc);
    }
}
