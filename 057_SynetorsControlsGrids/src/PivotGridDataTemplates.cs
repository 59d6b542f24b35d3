/*
 * Loads the drag templates from a XAML resource dictionary embedded in the assembly on first use,
 * and caches the dictionary and each template in static fields.
 */
using System.IO;
using System.Windows;
using System.Windows.Markup;

namespace Synetors.Controls.Grids
{
	internal static class PivotGridDataTemplates
	{
		private static ResourceDictionary _resources;


		private static DataTemplate _dragTemplate;


		private static DataTemplate _removeItemDragCursorTemplate;


		public static DataTemplate DragTemplate
		{
			get
			{
				if (_resources == null)
				{
					_resources = GetResources();
				}

				if (_dragTemplate == null)
				{
					// A value that isn't a DataTemplate leaves the field null, so the lookup runs
					// again on the next read.
					_dragTemplate = _resources["dragTemplate"] as DataTemplate;
				}
				return _dragTemplate;
			}
		}
		

		public static DataTemplate RemoveItemDragCursorTemplate
		{
			get
			{
				if (_resources == null)
				{
					_resources = GetResources();
				}

				if (_removeItemDragCursorTemplate == null)
				{
					_removeItemDragCursorTemplate = _resources["removeItemDragCursorTemplate"] as DataTemplate;
				}
				return _removeItemDragCursorTemplate;
			}
		}

		private static ResourceDictionary GetResources()
		{
			Stream resourceFile =
				typeof(XamPivotGrid).Assembly.GetManifestResourceStream("Synetors.Controls.Grids.themes.Templates.xaml");
			// Without the embedded stream this returns null, and _resources stays null, so a later
			// read tries again.
			if (resourceFile != null)
			{
				ResourceDictionary resource = (ResourceDictionary)XamlReader.Load(resourceFile);
				return resource;
			}

			return null;
		}
	}
}
