/// <summary>
/// Callback with no arguments and no result, for listeners to language changes.
/// </summary>
public delegate void OnLanguageChangeDelegate();
