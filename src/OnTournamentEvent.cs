/// <summary>
/// Callback taking an EventFireState, for listeners to tournament events.
/// </summary>
public delegate void OnTournamentEvent(EventFireState state);
