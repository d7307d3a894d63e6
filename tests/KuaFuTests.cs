/*
 * Tests the cross-server home screen, which puts one stage panel under "anchor" based on the
 * RequestKuaFuShouYe answer (example files under kuafu/) and counts down to the next stage.
 * Host.Wait advances game time, so a countdown can end within a test and trigger a reload. Panel
 * returns the single panel under anchor.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using ZENDADOR.GameLogic;

public class KuaFuTests : GameTest
{
    static GameObject Panel()
    {
        // Only the first child is taken; other tests check that anchor holds exactly one.
        return Shell.Find("anchor").transform.GetChild(0).gameObject;
    }

    [Fact]
    public void TheJingPaiPanelShowsItsFieldsBidsCountsDownAndThenShowsTheNextStage()
    {
        // StartWith returns the path of the answer file it wrote, so the test can overwrite that
        // file later and change what the next request returns.
        string file = StartWith("RequestKuaFuJingPai", "{\"hasCost\": \"1,0,800\", \"currRank\": \"3\"}");
        // The static flag must be set before opening for the bidding panel to show, and opening
        // clears it again.
        KuaFu_ShouYeCtrl.IsNeedShowJingPaiFrame = true;
        Run("open kuafu");
        Assert.Equal("KuaFu_SYJingPai", Panel().name);
        Assert.Equal("跨服争霸赛第3季", Text("titleLabel"));
        Assert.Equal("12月14日-12月20日", Text("duringTimeLabel"));
        Assert.Equal(new[] { "500" }, Labels("costAnchor"));
        Assert.Equal("当前排名：8", Text("jingpaiRank"));
        Assert.Equal("00:00:10", Text("endTimeTipLabel"));
        Assert.False(KuaFu_ShouYeCtrl.IsNeedShowJingPaiFrame);
        Run("send OnClickJingPai", "send OnClickClose");
        // Before bidding, the default answer gives cost 500 and rank 8; the bid response written
        // above turns these into 800 and rank 3.
        Assert.Equal(new[] { "800" }, Labels("costAnchor"));
        Assert.Equal("当前排名：3", Text("jingpaiRank"));
        Assert.False(Shown("KF_JingPaiDesc"));

        // Overwriting the answer file with MingRenTang means the reload that follows the end of
        // the countdown loads the hall-of-fame panel; waiting 26 seconds gets past that countdown.
        File.Copy(Path.Combine(Example, "kuafu/MingRenTang.json"), file, true);
        Host.Wait(26);
        Assert.Equal(new[] { "KuaFu_SYMingRenTang" }, Children("anchor"));
    }

    [Fact]
    public void TheCountdownShowsTheFirstPhaseThenWhatIsLeftOfTheSecondThenRefreshes()
    {
        Start("kuafu/TiaoZheng.json");
        Run("open kuafu");
        GameObject first = Panel();
        Assert.Equal("00:00:05", Text("endTimeTipLabel"));
        Assert.Equal("", Text("endTime2"));
        // After the 5-second first phase ends, endTime2 shows the 14 seconds left of the second
        // phase.
        Host.Wait(6);
        Assert.Equal("已结束", Text("endTimeTipTitleLabel"));
        Assert.Equal("", Text("endTimeTipLabel"));
        Assert.Equal("距下一阶段：00:00:14", Text("endTime2"));
        Host.Wait(14);
        Assert.Equal("距下一阶段：00:00:00", Text("endTime2"));
        Assert.Same(first, Panel());
        Host.Wait(1);
        // At 00:00:00 the panel is still the same object; one second later it has been replaced by
        // a fresh one, and the countdown starts again at 5.
        Assert.NotSame(first, Panel());
        Assert.Single(Children("anchor"));
        Assert.Equal("00:00:05", Text("endTimeTipLabel"));
    }

    [Theory]
    [InlineData("TiaoZheng", "KuaFu_SYTiaoZheng", "btnLable", "调整阵容")]
    [InlineData("WaitingFight_Player", "KuaFu_SYWaitingFight_Player", "fenzu", "您在第2组，共16人")]
    [InlineData("WaitingFight_Viewer", "KuaFu_SYWaitingFight_Viewer", "btnFenZuLabel", "查看分组")]
    [InlineData("JueSai_Player", "KuaFu_SYJueSai_Player", "starCountLabel_e", "10")]
    [InlineData("JueSai_Viewer", "KuaFu_SYJueSai_Viewer", "btnSaikuangLabel", "查看赛况")]
    [InlineData("MingRenTang", "KuaFu_SYMingRenTang", "descLabel", "冠军没有留下任何话语。")]
    public void TheHomeShowsThePanelOfTheStageTheServerNames(string stage, string panel, string label, string text)
    {
        // Each stage file selects a panel, and the label checked is one field that only that panel
        // shows.
        Start("kuafu/" + stage + ".json");
        Run("open kuafu");
        Assert.Equal(new[] { panel }, Children("anchor"));
        Assert.Equal(text, Text(label));
    }

    [Fact]
    public void TheChampionsFaceComesFromItsFaceId()
    {
        Start("kuafu/MingRenTang.json");
        Run("open kuafu");
        // faceId 7 selects the texture Persons/king_p_7.png.
        Assert.Equal("Persons/king_p_7.png", Shell.Find("peopleTxt").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("青锋客", Text("nickName"));
    }

    [Fact]
    public void AChampionWithANullDescriptionGetsTheDefaultTextAndTheCountdown()
    {
        // A null desc falls back to the default text, and the countdown shows remainExpireTime
        // (5), not remainTime (20).
        StartWith("RequestKuaFuShouYe", "{\"stage\": \"MingRenTang\", \"common\": {\"remainTime\": 20, \"remainExpireTime\": 5}, \"mingrentang\": {\"title\": \"第3季冠军\", \"desc\": null, \"playerName\": \"青锋客\", \"faceId\": 7}}");
        Run("open kuafu");
        Assert.Equal("冠军没有留下任何话语。", Text("descLabel"));
        Assert.Equal("00:00:05", Text("endTimeTipLabel"));
    }

    [Theory]
    [InlineData("TiaoZheng", "OnClickCheckGroup", UI_Config.Scenes.KuaFuCardGroupEdit)]
    [InlineData("WaitingFight_Player", "OnClickTiaoZheng", UI_Config.Scenes.KuaFuCardGroupEdit)]
    [InlineData("WaitingFight_Player", "OnClickFenzu", UI_Config.Scenes.KuaFuGroup)]
    [InlineData("WaitingFight_Viewer", "OnClickFenzu", UI_Config.Scenes.None)]
    [InlineData("JueSai_Player", "OnClickBattle", UI_Config.Scenes.KuaFuBeginbattle)]
    [InlineData("JueSai_Viewer", "OnClickCheckSaiKuang", UI_Config.Scenes.KuaFuGroup)]
    [InlineData("MingRenTang", "OnClickMingRenTang", UI_Config.Scenes.KuaFuMingRenTangMain)]
    public void EachButtonForwardsToItsScene(string stage, string button, UI_Config.Scenes scene)
    {
        Start("kuafu/" + stage + ".json");
        Run("open kuafu", "send " + button);
        // CurSceneCmd records the requested scene; None means no scene change, and the viewer gets
        // a mini alert instead.
        Assert.Equal(scene, SceneManager.GetInstance().CurSceneCmd);
        if (scene == UI_Config.Scenes.KuaFuCardGroupEdit)
        {
            // Moving to the line-up editor must first load line-up 1 into KuaFuCardSystem.
            Assert.True(KuaFuCardSystem.inst.dicKuaFuGroups.ContainsKey(1));
        }
        if (scene == UI_Config.Scenes.None)
        {
            Assert.Equal(new[] { "分组尚未公布" }, Labels("AlertMini"));
        }
    }

    [Theory]
    [InlineData("WaitingFight_Player", "1", true)]
    [InlineData("WaitingFight_Viewer", "0", false)]
    [InlineData("WaitingFight_Player", "2", false)]
    public void TheLotteryButtonShowsOnlyWhenTheConfigSaysOne(string stage, string config, bool shown)
    {
        // The config table is shared by every test, so the old value is restored in finally even
        // when an assert fails; only the string "1" shows the button.
        Dictionary<string, object> table = (Dictionary<string, object>)DataService.GetData("config.json");
        object kept = table["IsShowCaiPiaoReleated"];
        table["IsShowCaiPiaoReleated"] = config;
        try
        {
            Start("kuafu/" + stage + ".json");
            Run("open kuafu");
            Assert.Equal(shown, Shown("btnChaKan"));
        }
        finally
        {
            table["IsShowCaiPiaoReleated"] = kept;
        }
    }
}
