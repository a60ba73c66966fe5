/// <summary>
/// A combat power range, 1-based: (int)range - 1 indexes the five per-range configs.
/// </summary>
public enum CPRange
{
    Range_1 = 1,
    Range_2,
    Range_3,
    Range_4,
    Range_5
}
