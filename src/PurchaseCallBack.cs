/// <summary>
/// The result InAppManager hands to a purchase's callback.
/// </summary>
public class PurchaseCallBack
{
    public bool success;
    public int vipPoint;
}
