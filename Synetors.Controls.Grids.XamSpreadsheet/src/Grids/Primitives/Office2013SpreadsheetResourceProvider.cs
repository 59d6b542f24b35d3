using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// An optional <see cref="SpreadsheetResourceProvider"/> that was updated to match the stylistic changes made to the Office 2013 theme.
	/// </summary>
	/// <remarks>
	/// <p class="body">This could be used explicitly to provide resources for the XamSpreadsheet or other elements which consume these resources explicit. In addition, this can be used with the <see cref="T:Theme"/> class (implicitly using its resourceProvider argument or explicitly by providing it for the <see cref="Theme.Spreadsheet"/> property using the <see cref="XamSpreadsheet"/>.</p>
	/// </remarks>
	/// <seealso cref="XamSpreadsheet"/>
	public class Office2013SpreadsheetResourceProvider : SpreadsheetResourceProvider
	{
		#region Member Variables

		/// <summary>
		/// Starts as the same accent the base provider hard-codes, so the defaults match until
		/// AccentColor is changed.
		/// </summary>
		private Color _accentColor = Color.FromArgb(0xFF, 0x21, 0x73, 0x46);

		#endregion Member Variables

		#region Constructor

		#region Office2013SpreadsheetResourceProvider

		/// <summary>
		/// Initializes a new <see cref="Office2013SpreadsheetResourceProvider"/>.
		/// </summary>
		public Office2013SpreadsheetResourceProvider()
		{

		}

		#endregion //Office2013SpreadsheetResourceProvider

		#endregion Constructor      
    
		#region Properties

		#region Public

		#region AccentColor

		/// <summary>
		/// Returns or sets the color used a the primary accent for the Spreadsheet.
		/// </summary>
		public Color AccentColor
		{
			get
			{
				return _accentColor;
			}

			set
			{
				// Invalidates only on a real change; this clears the cached defaults so every
				// accent-derived brush is rebuilt.
				if (value != _accentColor)
				{
					_accentColor = value;
					this.InvalidateResources();
				}
			}
		}

		#endregion //AccentColor

		#endregion //Public

		#endregion //Properties        

		#region Methods

		#region GetDefaultResource
		/// <summary>
		/// Returns the <see cref="Brush"/> for the requested resource Id.
		/// </summary>
		/// <param name="id">An <see cref="SpreadsheetResourceId"/> identifying the requested resource.</param>
		/// <returns>A <see cref="Brush"/> for the given id.</returns>
		internal override object GetDefaultResource(SpreadsheetResourceId id)
		{
			// A non-null overlay means the brush is the accent blended with that overlay; ids left
			// unset fall through to the base defaults.
			Color? overlayColor = null;
			// Overlay unless a case switches it; the hot-track borders use HardLight instead.
			ColorBlendMode blendMode = ColorBlendMode.Overlay;

			switch (id)
			{
				case SpreadsheetResourceId.RowHeaderSelectedBackground:
				case SpreadsheetResourceId.ColumnHeaderSelectedBackground:
					// A mostly opaque white overlay yields a pale tint of the accent for selected
					// header backgrounds.
					overlayColor = Color.FromArgb(0xCC, 0xFF, 0xFF, 0xFF);
					break;
				case SpreadsheetResourceId.RowHeaderHotTrackBorder:
				case SpreadsheetResourceId.ColumnHeaderHotTrackBorder:
					blendMode = ColorBlendMode.HardLight;
					overlayColor = Color.FromArgb(0xD6, 0xB8, 0xB8, 0xB8);
					break;
				case SpreadsheetResourceId.RowHeaderHotTrackBackground:
				case SpreadsheetResourceId.ColumnHeaderHotTrackBackground:
					overlayColor = Color.FromArgb(0xB3, 0xFF, 0xFF, 0xFF);
					break;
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
					// These ids use the accent unchanged, so no blending is applied.
					return SpreadsheetUtilities.CreateBrush(this.AccentColor);
				case SpreadsheetResourceId.TabScrollButtonHotTrackForeground:
				case SpreadsheetResourceId.AddSheetButtonHotTrackForeground:
					overlayColor = Color.FromArgb(0x30, 0xFF, 0xFF, 0xFF);
					break;
				case SpreadsheetResourceId.TabScrollButtonForeground:
					// A half-transparent dark overlay darkens the accent for the tab scroll
					// buttons.
					overlayColor = Color.FromArgb(0x80, 0x22, 0x22, 0x22);
					break;
			}

			if (overlayColor != null)
			{
				// Every case that set an overlay reaches this blend, so a new accent color
				// reshapes all of them together.
				return SpreadsheetUtilities.CreateBrush(ColorUtilities.Blend(this.AccentColor, overlayColor.Value, blendMode));
			}

			return base.GetDefaultResource(id);
		}

		#endregion //GetDefaultResource  

		#endregion Methods
	}
}
