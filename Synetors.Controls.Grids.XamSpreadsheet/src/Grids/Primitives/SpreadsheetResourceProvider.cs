/*
 * Supplies brushes and data templates for the spreadsheet, keyed by resource id. A lookup first
 * loads an embedded XAML resource set and hands it to the base class as its default resources,
 * then asks the base class for the resource. Only when that lookup yields null does it fall back
 * to a built-in default from GetDefaultResource, which a derived class may override. Those
 * fallbacks are cached per id. The cache is dropped whenever an "Item[]" change notification
 * passes through OnPropertyChanged, so the next lookup rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// A <see cref="ResourceProvider"/> for <see cref="XamSpreadsheet"/>.
	/// </summary>
	/// <seealso cref="XamSpreadsheet"/>
	public class SpreadsheetResourceProvider : ResourceProviderWithOverrides<SpreadsheetResourceId>
	{
		#region Constants

		/// <summary>
		/// Path of the XAML resource set inside this assembly. LoadResourceSet turns it into an
		/// embedded-resource URI, so the file must ship as a resource of the assembly that declares
		/// SpreadsheetResourceProvider.
		/// </summary>
		private const string ResourceSetUri = "Themes/ResourceSets/SpreadsheetResourceSet.xaml";

		#endregion Constants

		#region Member Variables

		/// <summary>
		/// Per-instance cache of fallback values from GetDefaultResource, keyed by id. It is
		/// created on the first miss and set back to null on an "Item[]" notification. It stores
		/// null results too, so an id with no default is not recomputed on every lookup.
		/// </summary>
		private Dictionary<SpreadsheetResourceId, object>	_defaults;
        /// <summary>
        /// The loaded resource set. It stays null until the first GetResource call; after that,
        /// VerifyResources does not reload it for this instance.
        /// </summary>
        private ResourceDictionary _resources;

		#endregion Member Variables

		#region Methods

		#region Protected Override

		/// <summary>
		/// Returns whether the specified non-custom resource is valid for the type of the resource id.
		/// </summary>
		/// <param name="id">Identifies the resource.</param>
		/// <param name="resource">The resource object.</param>
		/// <returns>True if the resource is valid; otherwise the base method is called to check if it is custom resource.</returns>
		protected override bool IsResourceValid(SpreadsheetResourceId id, object resource)
		{
			// Template ids require a DataTemplate, so null is rejected for them. Every other id
			// accepts null or any Brush, which matches what GetDefaultResource can return.
			switch (id)
			{
				case SpreadsheetResourceId.TabDropIndicatorTemplate:
				case SpreadsheetResourceId.ToolTipTemplate:
					return resource is DataTemplate;
				default:
					return resource == null || resource is Brush;
			}
		}

		/// <summary>
		/// Returns the resource for the specified id.
		/// </summary>
		/// <param name="id">Identifies the resource.</param>
		/// <returns>The requested resource.</returns>
		protected override object GetResource(SpreadsheetResourceId id)
		{
            // Must run before the base lookup, because it installs the loaded resource set as
            // DefaultResources for the base class to search.
            this.VerifyResources();

			object resource = base.GetResource(id);

			// Null from the base is the signal to use a built-in default. A non-null resource from
			// the base is returned as is and is never cached here.
			if (resource == null)
			{
				if (_defaults == null)
				{
					_defaults = new Dictionary<SpreadsheetResourceId, object>();
				}

				// TryGetValue also succeeds for a cached null, so an id without a default reaches
				// GetDefaultResource only once until the cache is cleared.
				if (!_defaults.TryGetValue(id, out resource))
				{
					_defaults[id] = resource = this.GetDefaultResource(id);
				} 
			}

			return resource;
		}

		/// <summary>
		/// Notifies listeners that a property value has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property that changed.</param>
		protected override void OnPropertyChanged(string propertyName)
		{
			// "Item[]" is the standard property name for an indexer change. Dropping the whole
			// cache here lets defaults computed from changing state be rebuilt on the next lookup
			// instead of returning stale brushes.
			if (propertyName == "Item[]")
				_defaults = null;

			base.OnPropertyChanged(propertyName);
		}

		/// <summary>
		/// Returns the default brush for the specified resource.
		/// </summary>
		/// <param name="id">Identifies the resource.</param>
		/// <returns>The default brush</returns>
		internal virtual object GetDefaultResource(SpreadsheetResourceId id)
		{
			// Each call builds a new brush object, so callers share a single instance only through
			// the cache in GetResource. Several ids map to the same colour; for example, the row
			// and column selected-header backgrounds get the same opaque fill.
			switch (id)
			{
				case SpreadsheetResourceId.CellSelectionDragBorder:
				case SpreadsheetResourceId.CellSelectionDragBorderInHeader:
				case SpreadsheetResourceId.CellSelectionHandleFill:
				case SpreadsheetResourceId.SelectAllTriangleSelectedFill:
				case SpreadsheetResourceId.RowHeaderSelectedForeground:
				case SpreadsheetResourceId.RowHeaderWithSelectedCellsForeground:
				case SpreadsheetResourceId.RowHeaderHotTrackSelectedForeground:
				case SpreadsheetResourceId.ColumnHeaderSelectedForeground:
                case SpreadsheetResourceId.ColumnHeaderWithSelectedCellsForeground:
				case SpreadsheetResourceId.ColumnHeaderHotTrackSelectedForeground:
				case SpreadsheetResourceId.MultiSelectActiveCellBorder:
				case SpreadsheetResourceId.TabItemActiveForeground:
				case SpreadsheetResourceId.SelectedTabHighlight:
					// The accent colour for selection and active-tab elements.
					// Office2013SpreadsheetResourceProvider returns a brush of its AccentColor for
					// this same group of ids, and that property starts at this colour.
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x21, 0x73, 0x46));
				case SpreadsheetResourceId.SelectAllBackground:
                case SpreadsheetResourceId.RowHeaderBackground:
                case SpreadsheetResourceId.ColumnHeaderBackground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xF1, 0xF1, 0xF1));
				case SpreadsheetResourceId.RowHeaderSelectedBackground:
				case SpreadsheetResourceId.ColumnHeaderSelectedBackground:
                    return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xD3, 0xF0, 0xE0));
                case SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground:
                case SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground:
                    return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xD4, 0xD4, 0xD4));
				case SpreadsheetResourceId.RowHeaderSelectedBorder:
				case SpreadsheetResourceId.ColumnHeaderSelectedBorder:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xC6, 0xC6, 0xC6));
				case SpreadsheetResourceId.ResizeColumnLine:
				case SpreadsheetResourceId.ResizeRowLine:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xC1, 0x7F, 0x7F, 0x7F));
                case SpreadsheetResourceId.RowHeaderHotTrackBorder:
				case SpreadsheetResourceId.ColumnHeaderHotTrackBorder:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xA0, 0xAD, 0xA6));
            // The angle is in degrees: 90 runs the gradient from top to bottom for column header
            // borders, while the 0 used for row header borders runs it from left to right.
            case SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder:
                return
                    new LinearGradientBrush(Color.FromArgb(0xFF, 0xB8, 0xB8, 0xB8), Color.FromArgb(0xFF, 0xAC, 0xAC, 0xAC),
                                            90);
                case SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder:
                    return
                        new LinearGradientBrush(Color.FromArgb(0xFF, 0xB8, 0xB8, 0xB8), Color.FromArgb(0xFF, 0xAC, 0xAC, 0xAC),
                                                0);
				case SpreadsheetResourceId.ColumnHeaderBorder:
                    return
                        new LinearGradientBrush(Color.FromArgb(0xFF, 0xDB, 0xDB, 0xDB), Color.FromArgb(0xFF, 0xB7, 0xB7, 0xB7),
                                                90);
				case SpreadsheetResourceId.RowHeaderBorder:
                    return
                        new LinearGradientBrush(Color.FromArgb(0xFF, 0xDB, 0xDB, 0xDB), Color.FromArgb(0xFF, 0xB7, 0xB7, 0xB7),
                                                0);
				case SpreadsheetResourceId.CellSelectionFill:
				case SpreadsheetResourceId.CellSelectionOuterBorder:
					// Alpha 0x39 makes this black mostly transparent, so the cells under the
					// selection show through.
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0x39, 0x00, 0x00, 0x00));
				case SpreadsheetResourceId.CellSelectionInnerBorder:
				case SpreadsheetResourceId.CellSelectionHandleBorder:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF));
				case SpreadsheetResourceId.RowHeaderForeground:
				case SpreadsheetResourceId.RowHeaderHotTrackForeground:
				case SpreadsheetResourceId.ColumnHeaderForeground:
				case SpreadsheetResourceId.ColumnHeaderHotTrackForeground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x26, 0x26, 0x26));
                case SpreadsheetResourceId.RowHeaderHotTrackBackground:
				case SpreadsheetResourceId.ColumnHeaderHotTrackBackground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x9F, 0xD5, 0xB7));
				case SpreadsheetResourceId.SelectAllTriangleFill:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xC6, 0xC6, 0xC6));
				case SpreadsheetResourceId.SelectAllTriangleHotTrackFill:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x9E, 0x9E, 0x9E));
				case SpreadsheetResourceId.AutomaticGridline:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xD4, 0xD4, 0xD4));
                case SpreadsheetResourceId.AddSheetButtonForeground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x77, 0x77, 0x77));
				case SpreadsheetResourceId.AddSheetButtonHotTrackForeground:
				case SpreadsheetResourceId.TabScrollButtonHotTrackForeground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x43, 0x94, 0x67));
				case SpreadsheetResourceId.TabScrollButtonForeground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x0A, 0x63, 0x32));
				case SpreadsheetResourceId.AddSheetButtonDisabledForeground:
				case SpreadsheetResourceId.TabScrollButtonDisabledForeground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xC6, 0xC6, 0xC6));
                case SpreadsheetResourceId.TabAreaSplitterForeground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xB3, 0xB3, 0xB3));
				case SpreadsheetResourceId.TabAreaBorder:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xAB, 0xAB, 0xAB));
				case SpreadsheetResourceId.TabAreaBackground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xF6, 0xF6, 0xF6));
				case SpreadsheetResourceId.TabItemActiveBackground:
				case SpreadsheetResourceId.TabItemSelectedBackground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF));
				case SpreadsheetResourceId.TabItemSelectedForeground:
				case SpreadsheetResourceId.TabItemHotTrackForeground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x26, 0x26, 0x26));
				case SpreadsheetResourceId.TabItemHotTrackBackground:
				case SpreadsheetResourceId.TabItemBackground:
					// Alpha 0 gives a fully transparent brush, so unselected and hot-tracked tabs
					// show whatever lies behind them.
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0x00, 0xFF, 0xFF, 0xFF));
				case SpreadsheetResourceId.TabItemForeground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0x44, 0x44, 0x44));
                case SpreadsheetResourceId.SheetPaneSplitterPreview:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0x80, 0x86, 0x86, 0x86));
                case SpreadsheetResourceId.SheetPaneSplitterBackground:
					return SpreadsheetUtilities.CreateBrush(Color.FromArgb(0xFF, 0xD3, 0xD3, 0xD3));
				// Ids not listed here, including the two template ids, have no built-in default.
				// GetResource caches this null and returns it.
				default:
					return null;
			}
		}

		#endregion Protected Override

		#region Private

		#region LoadResourceSet

		/// <summary>
		/// The XAML is loaded when Source is assigned, so it is parsed on the first GetResource
		/// call rather than when the provider is constructed.
		/// </summary>
		private static ResourceDictionary LoadResourceSet()
		{
			Uri resourceSetUri = CoreUtilities.BuildEmbeddedResourceUri(
									typeof(SpreadsheetResourceProvider).Assembly,
									ResourceSetUri);

			return new ResourceDictionary { Source = resourceSetUri };
		}

		private void VerifyResources()
		{
			// The null check ensures loading happens once per instance, and DefaultResources is
			// assigned only here.
			if (_resources == null)
			{
                _resources = LoadResourceSet();
				//Add the Theme Supplier Default Resources here.
				this.DefaultResources = _resources;
			}
		}

		#endregion //LoadResourceSet

		#endregion Private

		#endregion Methods
	}
}
