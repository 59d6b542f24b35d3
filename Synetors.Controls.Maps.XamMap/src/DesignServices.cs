/*
 * Reports whether code runs under a designer by reading the default value in the designer-mode
 * property's metadata for FrameworkElement. The result is computed on first read and cached for
 * later reads.
 */
using System.ComponentModel;
using System.Windows;

namespace Synetors.Controls.Maps
{
	/// <exclude />
	public class DesignServices
	{
		private static bool? _isInDesignMode = null;

		/// <exclude />
		public static bool IsInDesignModeStatic
		{
			get
			{
				if (!_isInDesignMode.HasValue)
				{
					DependencyProperty prop = DesignerProperties.IsInDesignModeProperty;
					_isInDesignMode = (bool)DependencyPropertyDescriptor
											.FromProperty(prop, typeof(FrameworkElement))
											.Metadata.DefaultValue;
				}
				return _isInDesignMode.Value;
			}
		}
	}
}
