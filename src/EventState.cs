/// <summary>
/// Names an event's four phases: coming, ongoing, rewarding and ended.
/// </summary>
public enum EventState
{
    Coming,
    OnGoing,
    OnRewarding,
    Ended
}
