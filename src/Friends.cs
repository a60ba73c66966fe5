/// <summary>
/// One Facebook friend from the app scores, with the fields FBManager unpacks from the score.
/// </summary>
public class Friends
{
    public string id;

    public string name;

    public int level;

    public int highWaveEndless;

    public int bestSpaceship;

    public int limit;

    public int power;

    public int combatPower;

    public int score;
}
