// Stand-in for Unity IAP's PurchaseFailureReason: the stand-in store only answers unpaid.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }
}
