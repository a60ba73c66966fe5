/// <summary>
/// Builds a level resource path from L and W, using the boss folder and name when B is set; L 8
/// with W 2 gives "Level8-2".
/// </summary>
public class PvPLevelData
{
    public int L;
    public int W;
    public bool B;

    public string ToLevelNamePath()
    {
        if (B)
        {
            return string.Format("DataBossMulti/LevelBoss{0}-{1}", L, W);
        }
        return string.Format("Level{0}-{1}", L, W);
    }
}
