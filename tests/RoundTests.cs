using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void StartScreenButtonStartsARoundOnTheLevelScreen()
    {
        Click("pattrn");
        Assert.False(Shown("StartUI"));
        Assert.Equal("0/5", TextOf("GameUI/TargetNum"));
        string before = TextOf("ceshui");
        Wait(2);
        Assert.NotEqual(before, TextOf("ceshui"));
    }
}
