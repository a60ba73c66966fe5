using Xunit;

public class StartTests
{
    [Fact]
    public void StartsInStartupAndAnswersScreenAndQuit()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            string output = player.Run("wait 0.5", "screen", "quit");
            Assert.Contains("started: Startup", output);
            Assert.Contains("scene: Startup", output);
            Assert.EndsWith("quit", output.Trim());
        }
    }

    [Fact]
    public void DailyTaskGoldIsCappedPerModeAndKeptInTheDataFolder()
    {
        using (PlayerProcess player = new PlayerProcess())
        {
            string output = player.Run("call DailyTaskManager.UpdateData 1500 300 0 0", "call DailyTaskManager.GetAllGoldMake", "quit");
            Assert.Contains("GetAllGoldMake = 1300", output);
            Assert.Contains("\"DTCampaign\": 1000", player.Prefs());
        }
    }
}
