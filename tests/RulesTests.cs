using Xunit;

/// <summary>The rules the jobs rest on, through the scene's own scripts.</summary>
public class RulesTests : Play
{
    [Fact]
    public void GetRankBandsRiseWithTheScore()
    {
        Wait(0.02f);
        GameManager game = GameManager.instance;
        Assert.Equal("Bottom 10%", game.getRank(0));
        Assert.Equal("Bottom 10%", game.getRank(49));
        Assert.Equal("Bottom 20%", game.getRank(50));
        Assert.Equal("Bottom 40%", game.getRank(199));
        Assert.Equal("Top 50%", game.getRank(200));
        Assert.Equal("Top 10%", game.getRank(579));
        Assert.Equal("Top 5%", game.getRank(580));
        Assert.Equal("Top 1%", game.getRank(650));
        Assert.Equal("Top 1%", game.getRank(709));
    }
}
