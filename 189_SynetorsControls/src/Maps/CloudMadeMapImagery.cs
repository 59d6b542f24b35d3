namespace Synetors.Controls.Maps
{
   using System.Windows;
   using System.Runtime.CompilerServices;
   using Synetors;

   /// <summary>
   /// Map imagery that shows tiles from the CloudMade tile service, using a key and a tile source parameter.
   /// </summary>
   [WidgetModule("GeographicMap")]
   public class CloudMadeMapImagery : GeographicMapImagery
   {
      /// <summary>
      /// These names must match the switch cases in OnPropertyChanged, which route Key and
      /// Parameter changes.
      /// </summary>
      internal const string KeyPropertyName = "Key";
		internal const string ParameterPropertyName = "Parameter";


		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="CloudMadeMapImagery"/> class.
		/// </summary>
		public CloudMadeMapImagery() 
          : base(new CloudMadeTileSource())
      {
          CloudView.OnInit();
      }

		/// <summary>
		/// When overridden in a derived class, defers the creation of the <see cref="View"/> property until the control calls ApplyTemplate
		/// </summary>
		/// <returns>The object containing the UI presentation of a map imagery.</returns>
		protected override GeographicMapImageryView CreateView()
		{
			return new CloudMadeMapImageryView(this);
		}

		/// <summary>
		/// Applies a template once a view of GeographicMapImageryView has been created.
		/// </summary>
		/// <param name="view">The new MapImageryView.</param>
		protected override void OnViewCreated(GeographicMapImageryView view)
		{
			base.OnViewCreated(view);
			// CloudView keeps a typed reference to the view, which the Key and Parameter handlers
			// use.
			this.CloudView = (CloudMadeMapImageryView)view;
		}
		#endregion

		#region Internal Properties
		internal CloudMadeMapImageryView CloudView { get; set; }
		#endregion

		#region Public Properties
		#region Key
		/// <summary>
		/// Identifies the Key DependencyProperty
		/// </summary>
		public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key", typeof(string), typeof(CloudMadeMapImagery), new PropertyMetadata(null, OnKeyChanged));

		/// <summary>
      /// Gets or sets the required key value.
      /// </summary>
		public string Key
		{
			get
			{
				return (string)this.GetValue(CloudMadeMapImagery.KeyProperty);
			}
			set
			{
				this.SetValue(CloudMadeMapImagery.KeyProperty, value);
			}
		}

		private static void OnKeyChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			((CloudMadeMapImagery)d).OnPropertyChanged(CloudMadeMapImagery.KeyPropertyName, e.OldValue, e.NewValue);
		}
		#endregion

		#region Parameter
		/// <summary>
		/// Identifies the Parameter DependencyProperty
		/// </summary>
		public static readonly DependencyProperty ParameterProperty = DependencyProperty.Register("Parameter", typeof(string), typeof(CloudMadeMapImagery), new PropertyMetadata(null, OnParameterChanged));

		/// <summary>
		/// Gets or sets the cloudmade tile source parameter.
		/// </summary>
		public string Parameter
		{
			get
			{
				return (string)this.GetValue(CloudMadeMapImagery.ParameterProperty);
			}
			set
			{
				this.SetValue(CloudMadeMapImagery.ParameterProperty, value);
			}
		}

		private static void OnParameterChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			((CloudMadeMapImagery)d).OnPropertyChanged(CloudMadeMapImagery.ParameterPropertyName, e.OldValue, e.NewValue);
		}
		#endregion
		#endregion

		#region Private Methods
		/// <summary>
		/// Routes each change by property name. A Key or Parameter change updates the cloud view
		/// and then marks the view for refresh. OnPropertyUpdated runs for every name, including
		/// names that are not handled here.
		/// </summary>
		private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				case CloudMadeMapImagery.KeyPropertyName:
					this.CloudView.OnKeyPropertyChanged();
					this.View.NeedsRefresh();
					break;
				case CloudMadeMapImagery.ParameterPropertyName:
					this.CloudView.OnParameterPropertyChanged();
					this.View.NeedsRefresh();
					break;
			}
			this.OnPropertyUpdated(propertyName, oldValue, newValue);
		}
		#endregion
	}
}
