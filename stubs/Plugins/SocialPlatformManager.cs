// Stand-in for the game's score-achievement service (SocialPlatformManager): CheckScoreAchievement
// records that a check was asked for and reports nothing anywhere. Not the service's code.
public class SocialPlatformManager
{
    public static readonly SocialPlatformManager Instance = new SocialPlatformManager();

    /// <summary>How many checks were asked for.</summary>
    public int checkCount;

    public void CheckScoreAchievement()
    {
        checkCount++;
    }
}
