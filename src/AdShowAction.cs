/// <summary>
/// Four choices, Nothing to Special, numbered 0 to 3 by order.
/// </summary>
public enum AdShowAction
{
    Nothing,
    InappPopup,
    AdmobShow,
    Special
}
