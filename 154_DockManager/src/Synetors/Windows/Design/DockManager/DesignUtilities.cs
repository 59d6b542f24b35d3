using System;
using System.Windows;
using Microsoft.Windows.Design.Model;


namespace Synetors.Windows.Design.DockManager
{
    /// <summary>
    /// Argument checks shared by the design-time adapters.
    /// </summary>
    internal static class DesignUtilities
    {
		/// <summary>
		/// Throws an ArgumentNullException exception if the parameter is null. 
		/// </summary>
		/// <param name="param">The value to check.</param>
		/// <param name="paramName">The name of the parameter being checked.</param>
		internal static void ValidateNotNull(object param, string paramName)
		{
			if (param == null)
				throw new ArgumentNullException(paramName);
		}

    }
}
