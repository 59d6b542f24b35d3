using System;
using System.Collections.Generic;

namespace Synetors.Themes
{
	/// <summary>
	/// Keeps the controls that take part in theming. A control's default look is its assembly's
	/// Themes/generic.xaml; a registered control is one whose look a theme may replace.
	/// </summary>
	public static class ThemeManager
	{
		private static readonly HashSet<Type> _registeredControls = new HashSet<Type>();

		public static void RegisterControl(Type controlType)
		{
			lock (_registeredControls)
				_registeredControls.Add(controlType);
		}
	}
}
