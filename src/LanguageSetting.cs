/// <summary>
/// Languages the game can be set to, numbered 0 (English) to 10 (French).
/// </summary>
public enum LanguageSetting
{
    English,
    Indonesian,
    Portuguese,
    Japanese,
    Chinese,
    Spanish,
    Russian,
    Korean,
    Italian,
    German,
    French,
}
