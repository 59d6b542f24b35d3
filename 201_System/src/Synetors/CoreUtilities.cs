using System;

namespace Synetors
{
	/// <summary>
	/// Argument checks shared by the suite's controls.
	/// </summary>
	public static class CoreUtilities
	{
		public static void ValidateNotNull(object value, string paramName = null)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}

		public static void ValidateNotEmpty(string value, string paramName)
		{
			if (string.IsNullOrEmpty(value))
				throw new ArgumentNullException(paramName);
		}
	}
}
