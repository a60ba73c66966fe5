/// <summary>
/// A handler that takes one string of data and returns nothing.
/// </summary>
public delegate void TimeTickEvent(string data);
