using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Synetors.Windows.Controls;
using System.Windows.Media.Animation;
using Synetors.Windows.Events;
using System.Runtime.CompilerServices;
using Synetors.Windows.Editors;
using Synetors.Windows.Helpers;

namespace Synetors.Windows.DataPresenter
{
	/// <summary>
	/// A panel that supports display in a tree layout.
	/// </summary>
	/// <remarks>
	/// <para class="body">This panel is used as part of the <see cref="TreeReportView"/> in the <see cref="XamDataPresenter"/>.</para>
	/// </remarks>
	/// <seealso cref="TabularReportViewPanel"/>
	/// <seealso cref="TreeReportView"/>
	[DesignTimeVisible(false)]
	public sealed class TreeReportViewPanel : TabularReportViewPanelBase
	{
		#region Member Vars

		private TreeLineRenderer 				_lineRenderer;
		private TreeViewSettings				_viewSettings;
		private bool							_isLayutUpdatedWired;

		#endregion //Member Vars

		#region Constructor
		
		/// <summary>
		/// Creates an instance of <see cref="TreeReportViewPanel"/>.
		/// </summary>
		public TreeReportViewPanel()
		{
		}

		#endregion //Constructor

		#region Arrange

		/// <summary>
		/// See <see cref="FrameworkElement.ArrangeOverride"/>
		/// </summary>
		/// <param name="finalSize"></param>
		/// <returns></returns>
		protected override Size ArrangeOverride( Size finalSize )
		{
			// Ensure that the lines are repositioned correctly when we re-arrange the content of the panel
			if ( _lineRenderer != null )
			{
				this._lineRenderer.InvalidateVisual();

				// The handler unhooks itself after one call, so the flag keeps repeated arranges
				// from subscribing more than once before the next layout pass finishes.
				if (!this._isLayutUpdatedWired)
				{
					this._isLayutUpdatedWired = true;
					this.LayoutUpdated += this.OnLayoutUpdated;
				}
			}

			return base.ArrangeOverride( finalSize );
		}

		#endregion //Arrange

		#region OnPageUpdated
		internal override void OnPageUpdated()
		{
			base.OnPageUpdated();

			// Invalidate the tree line renderer
			if ( this._lineRenderer != null )
			{
				this._lineRenderer.InvalidateVisual();
				// The renderer lives in the adorner layer, not in this panel's children, so the
				// panel's own arrange never arranges it. It is sized to the panel's full render
				// size here.
				this._lineRenderer.Arrange(new Rect(this.RenderSize));
			}
		}
		#endregion //OnPageUpdated

		#region MeasureOverride

		/// <summary>
		/// Override for MeasureOverride
		/// </summary>
		/// <param name="availableSize"></param>
		/// <returns></returns>
		protected override Size MeasureOverride( Size availableSize )
		{
			// Let the base implementation to anything it has to do
			Size desiredSize = base.MeasureOverride( availableSize );

			// Create the line renderer only once.
			if ( this._lineRenderer == null )
			{
				// Settings are fetched only while the cache is null. A later view change is not
				// picked up once the cache holds a value.
				if ( this._viewSettings == null )
				{
					TreeReportView currentView = this.DataPresenter.CurrentViewInternal as TreeReportView;

					// Use the resolved view settings so that tree line settings update correctly.
					if ( currentView != null )
						this._viewSettings = currentView.ViewSettingsResolved;
				}

				// When lines are hidden or no settings resolve, no renderer is made, and every
				// later measure checks again.
				if (null != this._viewSettings && TreeLineVisibility.Visible == this._viewSettings.TreeLineVisibility)
				{
					AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);

					// There is no adorner layer until an ancestor provides one. Until then
					// creation is retried on each measure.
					if (null != layer)
					{
						// Create a new instance of TreeLineRenderer that draws lines for all areas.
						this._lineRenderer = new TreeLineRenderer(this, this.DataPresenter, ( TreeLineRenderer.Area.All ),
							() =>
							{
								return this._viewSettings;
							},
							() =>
							{
								return this.ConnectorLinePen;
							},
							() =>
							{
								// Offset needs to be calculated so that the tree lines match
								// up with the content of the panel.
								return -this.HorizontalOffset;
							}
						);

						// Add the tree lines to the adorner layer.
						layer.Add(this._lineRenderer);

						this.SetResourceReference( ConnectorLinePenProperty, DataPresenterBrushKeys.TreeLinePen );

						// Coercion must run again now that the renderer exists, because the
						// callback passes the value through untouched while the renderer is null.
						this.CoerceValue( ConnectorLinePenProperty );
					}
				}
			}
			else
				this._lineRenderer.InvalidateVisual();

			// Return the result.
			return desiredSize;
		}
		#endregion	// MeasureOverride

		#region Private Methods

		private void OnLayoutUpdated(object sender,EventArgs e)
		{
			this._isLayutUpdatedWired = false;
			// Unhooked first so that the handler runs only once per arrange that wired it.
			this.LayoutUpdated -= this.OnLayoutUpdated;

			// If arrange is no longer valid then rearrange the line renderer
			if (null != this._lineRenderer && false == this._lineRenderer.IsArrangeValid)
				this._lineRenderer.Arrange(new Rect(this.RenderSize));
		}

		#region CoerceConnectorLinePen

		/// <summary>
		/// A pen from the view settings overrides the theme resource pen. A null settings pen keeps
		/// the resource value.
		/// </summary>
		private static object CoerceConnectorLinePen( DependencyObject target, object value )
		{
			TreeReportViewPanel panel = target as TreeReportViewPanel;

			// If the view settings specify a tree line pen, coerce the value to that pen.
			if (null != panel._lineRenderer && null != panel._viewSettings)
			{
				Pen pen = panel._viewSettings.TreeLinePen;

				if (null != pen)
					return pen;
			}

			return value;
		}

		#endregion // CoerceConnectorLinePen

		#endregion // Private Methods

        #region Internal Properties

        #region ConnectorLinePen

        internal static readonly DependencyProperty ConnectorLinePenProperty = DependencyProperty.Register( "ConnectorLinePen",
            typeof( Pen ), typeof( TreeReportViewPanel ),
            new FrameworkPropertyMetadata( (Pen)null, null, new CoerceValueCallback( CoerceConnectorLinePen ) ) );
        /// <summary>
        /// Accesort for ConnectorLinePen DependencyProperty
        /// </summary>
        internal Pen ConnectorLinePen
        {
            get
            {
                return (Pen)this.GetValue( ConnectorLinePenProperty );
            }
            set
            {
                this.SetValue( ConnectorLinePenProperty, value );
            }
        } 
        #endregion //ConnectorLinePen
        #endregion  // Internal Properties
    }

	/// <summary>
	/// A panel that supports display in a tabular layout.
	/// </summary>
	/// <seealso cref="TreeReportViewPanel"/>
	/// <seealso cref="TabularReportView"/>
	[DesignTimeVisible(false)]
	public sealed class TabularReportViewPanel : TabularReportViewPanelBase
	{
		#region Constructor
		
		/// <summary>
		/// Creates an instance of <see cref="TabularReportViewPanel"/>.
		/// </summary>
		public TabularReportViewPanel():base()
		{
		}
		#endregion //Constructor
	}

	/// <summary>
	/// Header rows are pooled per report pass. Call BeginTabularReportGeneration, then CreateHeader
	/// for each group, then EndTabularReportGeneration.
	/// </summary>
	internal class TabularReportViewHeaderPanel : Panel
	{
		private readonly List<DataRecordPresenter> _availableHeaderElements;

		internal TabularReportViewHeaderPanel()
		{
			this._availableHeaderElements = new List<DataRecordPresenter>();
		}

		/// <summary>
		/// The pool list is left as it is, so this should not be called between begin and end.
		/// </summary>
		internal void ClearHeaderElements()
		{
			Children.Clear();
		}

		internal void BeginTabularReportGeneration()
		{
			// Every current child becomes reusable. Calling this twice without an end would list
			// each child twice.
			this._availableHeaderElements.AddRange(Children.Cast<DataRecordPresenter>());
		}

		internal void EndTabularReportGeneration()
		{
			foreach (DataRecordPresenter headerElement in this._availableHeaderElements)
			{
				// Only headers that no CreateHeader call claimed are dropped, and reused ones stay
				// as children.
				Children.Remove(headerElement);
			}

			this._availableHeaderElements.Clear();
		}

		internal UIElement CreateHeader(Record recordForHeader)
		{
			// A header is reused only when both its field layout and its record's parent
			// collection match. It leaves the pool once handed out, so it is never given to two
			// groups.
			var availableHeaderElement = this._availableHeaderElements
				.Where(r => r.FieldLayout == recordForHeader.FieldLayout && r.Record.ParentCollection == recordForHeader.ParentCollection)
				.FirstOrDefault();
			if (availableHeaderElement != null)
			{
				this._availableHeaderElements.Remove(availableHeaderElement);
				return availableHeaderElement;
			}

			var headerRecord = new HeaderRecord(recordForHeader.FieldLayout, recordForHeader.ParentCollection);
			headerRecord.AttachedToRecord = recordForHeader;

			var headerElement = new DataRecordPresenter();
			headerElement.PrepareContainerForItem(headerRecord);
			Children.Add(headerElement);
			headerElement.SetValue(FrameworkElement.DataContextProperty, headerRecord);

			headerElement.IsActiveHeaderRecord = true;
			headerElement.IsArrangedInView = true;

			headerElement.InitializeHeaderContent(true);
			headerElement.InitializeNestedContent(null);

			headerElement.InitializeRecordContentVisibility(false);
			headerElement.InitializeExpandableRecordContentVisibility(false);
			headerElement.InitializeGroupByRecordContentVisibility(false);
			return headerElement;
		}
	}
}
