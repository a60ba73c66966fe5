/// <summary>
/// Callback taking an EventState and the UITourInfo that goes with it.
/// </summary>
public delegate void OnTournamentStateChange(EventState state, UITourInfo info);
