// Stand-in for the game's score-achievement service (SocialPlatformManager): CheckScoreAchievement
// reports nothing anywhere. Not the service's code.
public class SocialPlatformManager
{
    public static readonly SocialPlatformManager Instance = new SocialPlatformManager();

    public void CheckScoreAchievement()
    {
    }
}
