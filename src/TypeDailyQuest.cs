/// <summary>
/// The group of a daily quest that DailyQuestManager.UpdateData advances.
/// </summary>
public enum TypeDailyQuest
{
    CAMPAIN,
    BOSS,
    ENDLESS,
    PVP,
    OTHER,
    SOCIAL
}
