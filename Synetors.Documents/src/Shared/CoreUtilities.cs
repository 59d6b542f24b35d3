using System;

namespace Synetors
{
	/// <summary>
	/// Argument checks shared by the suite's classes.
	/// </summary>
	internal static class CoreUtilities
	{
		internal static void ValidateNotEmpty(string value, string paramName)
		{
			if (string.IsNullOrEmpty(value))
				throw new ArgumentNullException(paramName);
		}
	}
}
