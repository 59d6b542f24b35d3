using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Synetors.Themes
{
	/// <summary>
	/// Gives the suite's controls their default look. Registering a control loads the
	/// Themes/generic.xaml of its assembly (once per assembly) into the application's resources,
	/// where its styles, keyed by control type, style the control and the parts of its templates.
	/// </summary>
	public static class ThemeManager
	{
		private static readonly HashSet<Assembly> _registeredAssemblies = new HashSet<Assembly>();

		public static void RegisterControl(Type controlType)
		{
			Application application = Application.Current;
			if (application == null)
				return;

			Assembly assembly = controlType.Assembly;
			lock (_registeredAssemblies)
			{
				if (!_registeredAssemblies.Add(assembly))
					return;
			}

			ResourceDictionary generic;
			try
			{
				generic = (ResourceDictionary)Application.LoadComponent(new Uri("/" + assembly.GetName().Name + ";component/themes/generic.xaml", UriKind.Relative));
			}
			catch (IOException)
			{
				// The assembly has no default look of its own.
				return;
			}

			application.Resources.MergedDictionaries.Add(generic);
		}
	}
}
