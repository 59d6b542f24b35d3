using System;

namespace Synetors
{
	/// <summary>
	/// Argument checks and weak-reference reads shared by this assembly's classes.
	/// </summary>
	internal static class CoreUtilities
	{
		internal static void ValidateNotNull(object value, string paramName = null)
		{
			if (value == null)
				throw new ArgumentNullException(paramName);
		}

		/// <summary>
		/// The target of the weak reference, or null when there is no reference or its target can
		/// no longer be read.
		/// </summary>
		internal static object GetWeakReferenceTargetSafe(WeakReference weakReference)
		{
			try
			{
				return weakReference != null ? weakReference.Target : null;
			}
			catch (InvalidOperationException)
			{
				return null;
			}
		}
	}
}
