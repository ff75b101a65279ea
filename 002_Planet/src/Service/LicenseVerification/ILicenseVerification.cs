/*
 * Starts a license check with Verify and exposes a boolean Result event.
 */
using System;

namespace Planet.Service.LicenseVerification
{
	public interface ILicenseVerification
	{
		event Action<bool> Result;

		void Verify();
	}
}
