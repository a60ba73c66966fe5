/// <summary>
/// AdmobManager's mediation; no member is named in the game.
/// </summary>
public enum MediationType
{
}
