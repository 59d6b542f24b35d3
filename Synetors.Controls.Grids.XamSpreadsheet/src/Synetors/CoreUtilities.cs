using System;

namespace Synetors
{
	/// <summary>
	/// Argument checks shared by the suite's classes.
	/// </summary>
	internal static class CoreUtilities
	{
		internal static void ValidateNotNull(object value, string paramName = null)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}
	}
}
