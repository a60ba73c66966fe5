// Stand-in for Photon PUN classic's RaiseEventOptions and ReceiverGroup: who in the room gets an
// event sent with PhotonNetwork.RaiseEvent.
public enum ReceiverGroup : byte
{
    Others = 0,
    All = 1,
    MasterClient = 2
}

public class RaiseEventOptions
{
    public static readonly RaiseEventOptions Default = new RaiseEventOptions();
    public ReceiverGroup Receivers;
    /// <summary>Actor numbers to send to; when set, Receivers is not used.</summary>
    public int[] TargetActors;
}
