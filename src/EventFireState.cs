/// <summary>
/// Names three points in a tournament's run: its start, reward and end.
/// </summary>
public enum EventFireState
{
    StartTournament,
    StartReward,
    EndTournament
}
