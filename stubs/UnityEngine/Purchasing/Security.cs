// Stand-in for the Unity engine's receipt validation (UnityEngine.Purchasing.Security). No store key is held here,
// so no receipt validates: Validate always refuses with IAPSecurityException.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public interface IPurchaseReceipt
    {
        string transactionID { get; }

        string productID { get; }

        DateTime purchaseDate { get; }
    }

    public sealed class GooglePlayReceipt : IPurchaseReceipt
    {
        private GooglePlayReceipt()
        {
        }

        public string transactionID { get; private set; }

        public string productID { get; private set; }

        public DateTime purchaseDate { get; private set; }

        public int purchaseState { get; private set; }

        public string purchaseToken { get; private set; }
    }

    public sealed class AppleInAppPurchaseReceipt : IPurchaseReceipt
    {
        private AppleInAppPurchaseReceipt()
        {
        }

        public string transactionID { get; private set; }

        public string productID { get; private set; }

        public DateTime purchaseDate { get; private set; }

        public string originalTransactionIdentifier { get; private set; }

        public DateTime cancellationDate { get; private set; }

        public int quantity { get; private set; }
    }

    // The store keys the validator is built from; none ships here.
    public static class GooglePlayTangle
    {
        public static byte[] Data() => new byte[0];
    }

    public static class AppleTangle
    {
        public static byte[] Data() => new byte[0];
    }

    public sealed class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        /// <summary>
        /// The key and bundle id are ignored here, while Unity's validator checks each receipt's
        /// signature against them.
        /// </summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt) =>
            throw new IAPSecurityException("No store key is held here to check the receipt's signature.");
    }
}
