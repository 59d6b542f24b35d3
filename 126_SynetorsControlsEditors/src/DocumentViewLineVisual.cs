/*
 * Wraps a drawing visual around a part manager that it creates for one view line and links back to
 * itself. The line's height comes from that manager's LineHeight, with the Margin added top and
 * bottom for layout. Each visual starts with a zero TranslateTransform, which
 * TextAdornmentLayer.ArrangeVisuals later moves vertically to stack the lines.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Globalization;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Represents the drawing visual of a document view line.
	/// </summary>
	internal class DocumentViewLineVisual : DrawingVisual
	{
		#region Private Members

		/// <summary>
		/// NaN marks the height as not yet measured; GetDefaultHeight replaces it on the first call
		/// and reuses the cached value after that.
		/// </summary>
		private double _defaultHeight = double.NaN;

		/// <summary>
		/// Assigned only in the constructor, so PartManager is non-null for the whole life of the
		/// visual.
		/// </summary>
		private DocumentViewLinePartManager _partManager;

		#endregion Private Members

		#region Constructors
		internal DocumentViewLineVisual( DocumentViewLine viewLine, CultureInfo cultureInfo, FlowDirection flowDirection, double tabSize, TextDocumentAppearance defaultAppearance )
		{
			_partManager = new DocumentViewLinePartManager( viewLine, cultureInfo, flowDirection, tabSize, defaultAppearance );
			// Links the manager back to this visual, pairing the two one to one.
			_partManager.DocumentViewLineVisual = this;

			// A translate transform is installed up front because the arrange code casts Transform
			// to TranslateTransform and sets its Y, so any other transform type would fail that
			// cast.
			this.Transform = new TranslateTransform(0, 0);
		}
		#endregion Constructors

		#region Methods

		#region Private Methods

		#region GetDefaultHeight
		/// <summary>
		/// Measures a single "W" in the default typeface, size and brush and keeps the larger of
		/// the formatted height and the ink extent; for example, Height 15 and Extent 17 give 17.
		/// </summary>
		private double GetDefaultHeight()
		{
			if ( double.IsNaN( _defaultHeight ) )
			{
				DocumentViewLinePartManager partManager = this.PartManager;
				FormattedText formatted = new FormattedText( "W", partManager.CultureInfo, partManager.FlowDirection,
					partManager.DefaultAppearance.Typeface, partManager.DefaultAppearance.FontSize, partManager.DefaultAppearance.Foreground );

				_defaultHeight = Math.Max( formatted.Height, formatted.Extent );
			}

			return _defaultHeight;
		}
		#endregion //GetDefaultHeight	
    
		#endregion //Private Members

		#endregion //Methods

		#region Properties

		#region Internal Properties

		#region HeightWithoutMargins
		internal double HeightWithoutMargins
		{
			get
			{
				return this.PartManager.LineHeight;
			}
		}
		#endregion //HeightWithoutMargins

		#region HeightWithMargins
		internal double HeightWithMargins
		{
			get
			{
				// Vertical space the line takes in the stacked layout; for example, LineHeight 16
				// with top margin 2 and bottom margin 1 gives 19.
				return this.PartManager.LineHeight + this.Margin.Top + this.Margin.Bottom;
			}
		}
		#endregion //HeightWithMargins

		#region Margin
		internal Thickness Margin { get; set; }
		#endregion //Margin
    
		#region PartManager
		internal DocumentViewLinePartManager PartManager
		{
			get
			{
				return _partManager;
			}
		}
		#endregion //PartManager

		#endregion //Internal Properties

		#endregion //Properties
	}
}
