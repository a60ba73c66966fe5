/// <summary>
/// Campaign difficulty, cast from GameManager.difficultLevelCampaign (0 to 2).
/// </summary>
public enum GameMode
{
    Normal,
    Hard,
    Crazy
}
