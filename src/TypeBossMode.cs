/// <summary>
/// Boss mode difficulty; the member name goes into the event name, e.g. "BossModeEasy".
/// </summary>
public enum TypeBossMode
{
    Easy,
    Medium,
    Hard
}
