/*
 * Map imagery backed by a CloudMadeTileSource, with Key and Parameter as dependency properties. A
 * change to either goes to the typed view, then to a size-guarded map refresh, then to
 * OnPropertyUpdated. The constructor binds both properties onto the tile source through the view's
 * OnInit.
 */
using System.Windows;

namespace Synetors.Controls.Maps
{
	[System.Runtime.CompilerServices.WidgetModule("GeographicMap")]
	public class CloudMadeMapImagery : GeographicMapImagery
	{
		internal CloudMadeMapImageryView CloudView { get; set; }

		internal const string KeyPropertyName = "Key";

		public static readonly DependencyProperty KeyProperty = DependencyProperty.Register("Key",
			typeof(string),
			typeof(CloudMadeMapImagery),
			new PropertyMetadata(null, OnKeyChanged));

		public string Key
		{
			get
			{
				return (string)GetValue(KeyProperty);
			}
			set
			{
				SetValue(KeyProperty, value);
			}
		}

		private static void OnKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Registered on this type, so the cast gives the instance the value changed on.
			CloudMadeMapImagery map = d as CloudMadeMapImagery;
			map.OnPropertyChanged(CloudMadeMapImagery.KeyPropertyName, e.OldValue, e.NewValue);
		}

		internal const string ParameterPropertyName = "Parameter";

		public static readonly DependencyProperty ParameterProperty = DependencyProperty.Register("Parameter",
			typeof(string),
			typeof(CloudMadeMapImagery),
			new PropertyMetadata(null, OnParameterChanged));

		public string Parameter
		{
			get
			{
				return (string)GetValue(ParameterProperty);
			}
			set
			{
				SetValue(ParameterProperty, value);
			}
		}

		private static void OnParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			CloudMadeMapImagery map = d as CloudMadeMapImagery;
			map.OnPropertyChanged(CloudMadeMapImagery.ParameterPropertyName, e.OldValue, e.NewValue);
		}

		/// <summary>
		/// Each change, including a name with no case, ends in OnPropertyUpdated.
		/// </summary>
		private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				case KeyPropertyName:
					this.CloudView.OnKeyPropertyChanged();
					this.View.NeedsRefresh();
					break;
				case ParameterPropertyName:
					this.CloudView.OnParameterPropertyChanged();
					this.View.NeedsRefresh();
					break;
			}
			this.OnPropertyUpdated(propertyName, oldValue, newValue);
		}

		public CloudMadeMapImagery()
			: base(new CloudMadeTileSource())
		{
			// CloudView is assigned only in OnViewCreated, so the view must already exist when
			// base construction returns.
			this.CloudView.OnInit();
		}

		#region CloudMadeMapImagery

		protected override GeographicMapImageryView CreateView()
		{
			return new CloudMadeMapImageryView(this);
		}

		protected override void OnViewCreated(GeographicMapImageryView view)
		{
			base.OnViewCreated(view);
			// Keeps a typed reference to the same object as the base View.
			this.CloudView = (CloudMadeMapImageryView)view;
		}

		#endregion
	}
}
