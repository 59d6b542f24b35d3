// A stand-in for the control suite's licence provider, which checks a control against the suite's
// licence keys. The keys and their check are not to be had: this provider always refuses, so the
// controls that name it run as trials (Synetors.Windows.Utilities.ValidateLicense shows the trial
// watermark).
using System;
using System.ComponentModel;

namespace Synetors.Windows.Licensing
{
	public class UltraLicenseProvider : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance);

			return null;
		}
	}
}
