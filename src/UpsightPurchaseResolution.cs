/// <summary>
/// Purchase outcomes Buy, Cancel, Fraud and Refund, numbered 0 to 3.
/// </summary>
public enum UpsightPurchaseResolution
{
    Buy,
    Cancel,
    Fraud,
    Refund,
}
