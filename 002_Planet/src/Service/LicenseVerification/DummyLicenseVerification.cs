/*
 * Reports a successful license check synchronously: Verify raises Result with true at once, so
 * subscribers must attach before calling it.
 */
using System;

namespace Planet.Service.LicenseVerification
{
    class DummyLicenseVerification : ILicenseVerification
    {
        public void Verify()
        {
            OnResult(true);
        }

        public event Action<bool> Result;

        protected virtual void OnResult(bool result)
        {
            if (Result != null)
            {
                Result.Invoke(result);
            }
        }
    }
}
