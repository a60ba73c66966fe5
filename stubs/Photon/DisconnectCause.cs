// Stand-in for Photon PUN classic's DisconnectCause: why a connection could not be made or was
// lost. The in-process server here always answers, so only the game's callback signatures use it.
public enum DisconnectCause
{
    ExceptionOnConnect = 1023,
    Exception = 1026,
    DisconnectByServerTimeout = 1041,
    DisconnectByClientTimeout = 1040
}
