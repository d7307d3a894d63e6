using Xunit;

public class MeltTests : GameTest
{
    [Fact]
    public void ChoosingAndMeltingRemovesTheEquipsFromBothGridsAndTheOwnedOnes()
    {
        shell.Execute("open fenjie");
        shell.Execute("click item0000");
        Assert.Equal("已选择:1", Text("chooseNum"));
        shell.Execute("send OnClickRonglian");
        shell.Execute("send OnClickOk");
        Assert.Null(EquipSystem.GetInstance().GetOwnEquipByPeid(7));
        Assert.DoesNotContain("equip7", Shell.Show());
    }
}
