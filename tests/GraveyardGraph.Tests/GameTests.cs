using GraveyardGraph;
using Xunit;

public class GameTests
{
    [Fact]
    public void TheGameLoadsItsContentAndDrawsThePlayScreenThroughTheEffect()
    {
        // not disposed: that would shut OpenAL down for the other tests
        Game1 game = new Game1();
        // The checks below read static state filled in while these frames run.
        for (int frame = 0; frame < 3; frame++)
        {
            game.RunOneFrame();
        }

        Assert.Equal(Game1.screen.Play, Game1.CurrentScreen);
        Assert.NotNull(ArtFetcher.Vignette);
        Assert.NotNull(ArtFetcher.SeaweedL);
        Assert.NotNull(SoundFetcher.FishBubbles);
    }
}
