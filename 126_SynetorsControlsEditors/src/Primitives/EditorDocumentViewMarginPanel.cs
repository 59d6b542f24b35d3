/*
 * Lays out editor margins in a strip along one side of a document view. Left and Right strips
 * place their children side by side at full height, while Top and Bottom strips stack them at full
 * width. Measure sums child sizes along the stacking axis and takes the largest size across it.
 * Arrange orders the children by the margin position that EditorDocumentViewPresenter stores on
 * each one, reversing the order for Left and Top. Layout is skipped until an editor is found
 * through the owning document view, and both are cached on the first successful lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Synetors.Documents.Parsing;

namespace Synetors.Controls.Editors.Primitives
{
	public class EditorDocumentViewMarginPanel : Panel
	{
		#region Private Members

		private DocumentViewBase _documentView;
		private XamSyntaxEditor _syntaxEditor;
		#endregion //Private Members

		#region Constructor

		public EditorDocumentViewMarginPanel()
		{
		}

		#endregion //Constructor

		#region Dependency Properties

		#region Location

		/// <summary>
		/// Defaults to Left, so a panel with no Location set stacks its margins side by side.
		/// </summary>
		public static readonly DependencyProperty LocationProperty = DependencyPropertyUtilities.Register( "Location",
			typeof( EditorDocumentViewMarginLocation ),
			typeof( EditorDocumentViewMarginPanel ),
			DependencyPropertyUtilities.CreateMetadata( EditorDocumentViewMarginLocation.Left ) );

		public EditorDocumentViewMarginLocation Location
		{
			get { return (EditorDocumentViewMarginLocation)this.GetValue( EditorDocumentViewMarginPanel.LocationProperty ); }
			set { this.SetValue( EditorDocumentViewMarginPanel.LocationProperty, value ); }
		}

		#endregion //Location

		#endregion //Dependency Properties

		#region Overrides

		#region ArrangeOverride
		protected override Size ArrangeOverride( Size finalSize )
		{
			// Until the panel sits under a document view with an editor, its children are not
			// arranged at all.
			if ( this.SyntaxEditor == null )
				return finalSize;

			UIElementCollection children = this.Children;

			if ( children.Count < 1 )
				return finalSize;

			// Copies the children into a list so they can be sorted without reordering the
			// Children collection itself.
			List<UIElement> sortedMargins = new List<UIElement>();

			foreach ( UIElement child in children )
				sortedMargins.Add( child );

			if (this.Orientation == Orientation.Vertical )
			{
				// Left uses descending position, so the highest-positioned margin sits at the far
				// left, while Right uses ascending order; for example, positions 1 and 5 on the
				// left place 5 at x 0 and 1 after it.
				if ( this.Location == EditorDocumentViewMarginLocation.Left )
                    sortedMargins.Sort(new MarginComparer(false));
				else
                    sortedMargins.Sort(new MarginComparer(true));

				double desiredLeft = 0;

				foreach ( UIElement element in sortedMargins )
				{
                    // Each margin gets its own desired width and the full panel height; the offset
                    // accumulates, so widths 30 and 10 give x values of 0 and 30.
                    element.Arrange(new Rect(desiredLeft, 0, element.DesiredSize.Width, finalSize.Height));
					desiredLeft += element.DesiredSize.Width;
				}
			}
			else
			{
				// Top follows the same descending rule as Left, and Bottom the ascending rule of
				// Right.
				if (this.Location == EditorDocumentViewMarginLocation.Top)
                    sortedMargins.Sort(new MarginComparer(false));
				else
                    sortedMargins.Sort(new MarginComparer(true));

				double desiredTop = 0;

				foreach ( UIElement element in sortedMargins )
				{
                    element.Arrange(new Rect(0, desiredTop, finalSize.Width, element.DesiredSize.Height));
					desiredTop += element.DesiredSize.Height;
				}
			}
			return finalSize;
		}
		#endregion //ArrangeOverride	
    
		#region MeasureOverride
		protected override Size MeasureOverride( Size availableSize )
		{
			// Without an editor, the panel requests the whole available size and leaves its
			// children unmeasured.
			if ( this.SyntaxEditor == null )
				return availableSize;

			UIElementCollection children = this.Children;

			// An empty panel asks for zero size, which collapses the strip.
			if ( children.Count < 1 )
				return new Size();

			double desiredWidth = 0;
			double desiredHeight = 0;

			// Vertical strips sum the widths and take the tallest height; for example, children of
			// 30x200 and 10x180 give 40x200.
			if ( this.Orientation == Orientation.Vertical )
			{
				foreach ( UIElement element in children )
				{
					element.Measure( availableSize );
					desiredWidth += element.DesiredSize.Width;
					desiredHeight = Math.Max( desiredHeight, element.DesiredSize.Height );
				}
			}
			else
			{
				foreach ( UIElement element in children )
				{
					element.Measure( availableSize );
					// Horizontal strips do the reverse: they take the widest child and sum the
					// heights.
					desiredWidth = Math.Max( desiredWidth, element.DesiredSize.Width );
					desiredHeight += element.DesiredSize.Height;
				}
			}

			return new Size( desiredWidth, desiredHeight );
		}
		#endregion //MeasureOverride	
    
		#endregion //Overrides

		#region Base class overrides

		/// <summary>
		/// Orders elements by their integer margin position, with the sign of the difference giving
		/// the order and the flag choosing its direction.
		/// </summary>
		private class MarginComparer : IComparer<UIElement>
		{
			private bool _ascending;

			internal MarginComparer( bool ascending )
			{
				_ascending = ascending;
			}

			int IComparer<UIElement>.Compare( UIElement x, UIElement y )
			{
				int xPosition = EditorDocumentViewPresenter.GetMarginPosition( x );
				int yPosition = EditorDocumentViewPresenter.GetMarginPosition( y );

				if (_ascending)
					return xPosition - yPosition;
				else
					return yPosition - xPosition;
			}
		}

		#endregion //Base class overrides	

		#region Properties

		#region DocumentView

		private DocumentViewBase DocumentView
		{
			get
			{
				// The lookup repeats on each access while it keeps returning null; once a view is
				// found, it is kept.
				if ( _documentView == null )
					_documentView = SyntaxEditorUtilities.GetDocumentViewForElement( this );

				return _documentView;
			}
		} 
		#endregion //DocumentView	

		#region Orientiation
		private Orientation Orientation
		{
			get
			{
				// Left and Right give vertical stacking; Top, Bottom and any other value give
				// horizontal stacking.
				switch ( this.Location )
				{
					case EditorDocumentViewMarginLocation.Left:
					case EditorDocumentViewMarginLocation.Right:
						return Orientation.Vertical;
					case EditorDocumentViewMarginLocation.Top:
					case EditorDocumentViewMarginLocation.Bottom:
						return Orientation.Horizontal;
				}

				return Orientation.Horizontal;
			}
		}
		#endregion //Orientiation
    
		#region SyntaxEditor

		private XamSyntaxEditor SyntaxEditor
		{
			get
			{
				// The editor stays null until a document view is found, and this is what holds off
				// both layout overrides.
				if ( _syntaxEditor == null && this.DocumentView != null )
					_syntaxEditor = this.DocumentView.SyntaxEditor;

				return _syntaxEditor;
			}
		}
		#endregion //SyntaxEditor	
    
		#endregion //Properties	
	}
}
