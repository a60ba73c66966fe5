/// <summary>
/// Campaign difficulty, cast from GameManager.difficultLevelCampaign (0 to 2). The member name
/// goes into the campaign event names, e.g. "Campaign_Normal_Win".
/// </summary>
public enum LevelCaimpaign
{
    Normal,
    Hard,
    Crazy
}
