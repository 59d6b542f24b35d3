using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Synetors.Documents.Parsing;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// A panel container that takes control over layout of <see cref="AdornmentInfo.Element"/> contained within it.
	/// </summary>
	public class AdornmentLayer : Panel
	{
		#region Private Members

		private AdornmentLayerInfo _adornmentLayerInfo;

		// Keep a list of our adornments rather than rely on the _children collection.
		// In the AdornerMargin we have the ability to cache our children so when we do this our
		// _children collection is cleared and then we re-initialize it using the children of our
		// parent (the margin). This means the adornment bits that are contained in the _children
		// collection but haven't been re-initialized yet are considered detached from us.
		//
        private List<AdornmentInfo> _adornments;

		#endregion //Private Members	

		#region Constructor

		/// <summary>
		/// Each argument must be non-null, and so must the view's editor. The editor is captured
		/// once here.
		/// </summary>
		internal AdornmentLayer( DocumentViewBase documentView, AdornmentLayerInfo adornmentLayerInfo )
		{
			CoreUtilities.ValidateNotNull( documentView, "documentView" );
			CoreUtilities.ValidateNotNull( documentView.SyntaxEditor, "documentView.SyntaxEditor" );
			CoreUtilities.ValidateNotNull( adornmentLayerInfo, "adornmentLayerInfo" );

			this.DocumentView = documentView;
			this.SyntaxEditor = documentView.SyntaxEditor;
			_adornmentLayerInfo = adornmentLayerInfo;
		}

		#endregion //Constructor	

		#region Overrides

		#region ArrangeOverride

		/// <summary>
		/// Called to arrange and size the content of the <see cref="AdornmentLayer"/> within the specified container space.
		/// </summary>
		/// <param name="finalSize">The final area containing this element should occupy as computed by the parent layout.</param>
		/// <returns>The actual size required after layout.</returns>
		protected override Size ArrangeOverride( Size finalSize )
		{
			// Each child is placed at its attached AdornmentInfo.PixelLocation with its desired
			// size. A child without info goes to the origin. The layer itself always takes the
			// full final size.
			UIElementCollection adornments = this.Children;

			int adornmentCount = adornments.Count;

			for ( int i = 0; i < adornmentCount; i++ )
			{
				UIElement adornmentElement = adornments[i];

				// we should have set the adornment info when we put the element in...
				AdornmentInfo adornmentInfo = AdornmentLayer.GetAdornmentInfo( adornmentElement );
                Rect rect;

				if ( null != adornmentInfo )
                    rect = new Rect(adornmentInfo.PixelLocation, adornmentElement.DesiredSize);
				else
                    rect = new Rect( new Point(0, 0 ), adornmentElement.DesiredSize);

                adornmentElement.Arrange(rect);
			}

			return finalSize;
		}

		#endregion //ArrangeOverride	
    
		// We need to measure the adornment elements. The InvalidElements mechanism was throwing errors because the 
		// element being arranged had not been measured first since it's size was always NaN
		#region MeasureOverride
		protected override Size MeasureOverride( Size availableSize )
		{
			// We need to respect the scroll viewer's background in the 
			// SelectionAdornmentLayer which is part of the TextAdornment layers
			// for each document view.
			//
			// Only set the background if our key matches the real key corresponding to the old and New "TextAdornments"
			if ( this.Key == "TextBackground" )
				this.Background = this.SyntaxEditor.Background;

			// Every adornment is measured against the full available size. The layer reports that
			// same size as its desired size.
			UIElementCollection adornments = this.Children;
			int adornmentCount = adornments.Count;

			for ( int i = 0; i < adornmentCount; i++ )
			{
				adornments[i].Measure( availableSize );
			}

			return availableSize;
		} 
		#endregion //MeasureOverride	
    
		#endregion //Overrides

		#region Properties

		#region Public Properties

		#region DocumentView

		/// <summary>
		/// Returns the <see cref="DocumentViewBase"/> instance containing the <see cref="AdornmentLayer"/>.  This property is <c>null</c> when the instance is not added to a document's view yet (or has been removed).
		/// </summary>
		public DocumentViewBase DocumentView
		{
			get;
			private set;
		}

		#endregion //DocumentView

		#region Key
		/// <summary>
		/// Returns the key corresponding to this instance.
		/// </summary>
		public string Key
		{
			get { return _adornmentLayerInfo.Key; }
		} 

		#endregion //Key	
    
		#endregion //Public Properties

		#region Internal Properties

		#region AdornmentLayerInfo
		internal AdornmentLayerInfo AdornmentLayerInfo
		{
			get { return _adornmentLayerInfo; }
		} 
		#endregion //AdornmentLayerInfo
    
		#region SyntaxEditor
		internal XamSyntaxEditor SyntaxEditor
		{
			get;
			private set;
		} 
		#endregion //SyntaxEditor	
    
		#endregion //Internal Properties

		#region Private Properties

		#region Adornments

		// Keep a list of our adornments rather than rely on the _children collection.
		// In the AdornerMargin we have the ability to cache our children so when we do this our
		// _children collection is cleared and then we re-initialize it using the children of our
		// parent (the margin). This means the adornment bits that are contained in the _children
		// collection but haven't been re-initialized yet are considered detached from us.
		//
		private List<AdornmentInfo> Adornments
		{
			get
			{
				if ( _adornments == null )
					_adornments = new List<AdornmentInfo>();

				return _adornments;
			}
		} 
		#endregion //Adornments	
    
		#endregion //Private Properties

		#endregion //Properties	

		#region Methods

		#region Public Methods
		#region AddAdornment

		/// <summary>
		/// Adds a new adornment to the <see cref="AdornmentLayer"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <paramref name="adornmentElement"/> will be sized to its desired size during layout.
		/// </para>
		/// </remarks>
		/// <param name="adornmentLocation">The pixel location within the adornment layer where the element is to be positioned. 
		/// This position is passed to the <see cref="UIElement.Arrange(Rect)"/> operation using the desired size of the 
		/// element as its size to produce a rectangle that defines the position but not the size of the element.</param>
		/// <param name="userData">A reference to the item that the adornment represents</param>
		/// <returns>A new <see cref="AdornmentInfo"/> instance that represents the <paramref name="adornmentElement"/></returns>
		public AdornmentInfo AddAdornment(UIElement adornmentElement, Point adornmentLocation, object userData )
		{
			// The attached info is set before the element joins Children, so ArrangeOverride can
			// find its location.
			AdornmentInfo adornmentInfo = new AdornmentInfo() 
				{ Element = adornmentElement, PixelLocation = adornmentLocation, UserData = userData };

			adornmentElement.SetValue(AdornmentInfoPropertyKey, adornmentInfo);

			this.Children.Add( adornmentElement );
			this.Adornments.Add( adornmentInfo );

			// track location change
			adornmentInfo.PropertyChanged += new PropertyChangedEventHandler(adornmentInfo_PropertyChanged);

			return adornmentInfo;
		} 
		#endregion //AddAdornment	
    
		#region RemoveAdornment

		/// <summary>
		/// Removes an adornment from the <see cref="AdornmentLayer"/>
		/// </summary>
		/// <param name="adornmentInfo">The adornment that is to be removed.</param>
		/// <returns>True if the adornment was successfully removed from the adornment layer.</returns>
		public bool RemoveAdornment( AdornmentInfo adornmentInfo )
		{
			// Membership is checked against the private list, not Children, because Children can
			// be rebuilt by the margin. Unknown or already removed infos return false.
			if ( this.Adornments.Contains( adornmentInfo ) )
			{
				this.Children.Remove( adornmentInfo.Element );
				this.Adornments.Remove( adornmentInfo );

				return true;
			}

			return false;
		} 
		#endregion //RemoveAdornment	
    
		#region GetAdornmentInfo

		/// <summary>
		/// Returns null for an element that was not added through AddAdornment.
		/// </summary>
		internal static AdornmentInfo GetAdornmentInfo(DependencyObject d)
		{
			return (AdornmentInfo)d.GetValue(AdornmentInfoProperty);
		}

		#endregion // GetAdornmentInfo

		#endregion //Public Methods

		#region Private Methods

		#region adornmentInfo_PropertyChanged

		/// <summary>
		/// Called when a property changes on an particular adornmentInfo.
		/// </summary>
		/// <param name="sender">Invokes the method.</param>
		/// <param name="e">Property Changed Parameters</param>
		private void adornmentInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A location change forces a new measure and arrange, which moves the element. Other
			// property changes are ignored.
			if (e.PropertyName == "PixelLocation")
				this.InvalidateMeasure();
		}

		#endregion // adornmentInfo_PropertyChanged

		#endregion //Private Methods
    
		#endregion //Methods			

		#region AdornmentInfo
		/// <summary>
		/// The attached property is read-only, so only code holding the key can set it, as
		/// AddAdornment does.
		/// </summary>
		internal static readonly DependencyPropertyKey AdornmentInfoPropertyKey =
			DependencyPropertyUtilities.RegisterAttachedReadOnly("AdornmentInfo",
			typeof(AdornmentInfo), typeof(AdornmentLayer), null, null);

		internal static readonly DependencyProperty AdornmentInfoProperty =
			AdornmentInfoPropertyKey.DependencyProperty;
		#endregion // GetAdornmentInfo
	}
}
