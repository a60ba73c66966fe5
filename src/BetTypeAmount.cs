/// <summary>
/// A PvP stake. A room code is the value times 100000 plus a random part, so a code below 100000
/// reads back as Nothing (also called None).
/// </summary>
public enum BetTypeAmount
{
    Nothing,
    None = Nothing,
    Gold1000,
    Gold3000,
    Gold5000,
    Gold10000,
    Crystal5
}
