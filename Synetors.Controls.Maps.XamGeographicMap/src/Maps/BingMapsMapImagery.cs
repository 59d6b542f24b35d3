/*
 * Map imagery whose tile source is a BingMapsTileSource, with a tile path, a list of subdomains
 * and a culture name exposed as dependency properties. Each property's change callback goes
 * through one shared OnPropertyChanged, which tells the typed view, asks the base view to refresh
 * the map, and then reports the change through OnPropertyUpdated. The constructor's call to the
 * view's OnInit binds these three properties onto the tile source, so the tile source follows the
 * values set here. The SubDomains handler also watches the collection's own edits, so adding or
 * removing a subdomain refreshes the map too.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace Synetors.Controls.Maps
{
	[System.Runtime.CompilerServices.WidgetModule("GeographicMap")]
	public class BingMapsMapImagery : GeographicMapImagery
	{
		/// <summary>
		/// Set only in OnViewCreated, by casting the view made in CreateView, so it is the same
		/// object as the base View.
		/// </summary>
		internal BingMapsMapImageryView BingView { get; set; }

		internal const string TilePathPropertyName = "TilePath";

		public static readonly DependencyProperty TilePathProperty = DependencyProperty.Register("TilePath",
			typeof(string),
			typeof(BingMapsMapImagery),
			new PropertyMetadata(null, OnTilePathChanged));

		public string TilePath
		{
			get
			{
				return (string)GetValue(TilePathProperty);
			}
			set
			{
				SetValue(TilePathProperty, value);
			}
		}

		private static void OnTilePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The property is registered on this type, so d is a BingMapsMapImagery here.
			BingMapsMapImagery map = d as BingMapsMapImagery;
			map.OnPropertyChanged(BingMapsMapImagery.TilePathPropertyName, e.OldValue, e.NewValue);
		}

		internal const string SubDomainsPropertyName = "SubDomains";

		public static readonly DependencyProperty SubDomainsProperty = DependencyProperty.Register("SubDomains",
			typeof(ObservableCollection<string>),
			typeof(BingMapsMapImagery),
			new PropertyMetadata(null, OnSubDomainsChanged));

		public ObservableCollection<string> SubDomains
		{
			get
			{
				return (ObservableCollection<string>)GetValue(SubDomainsProperty);
			}
			set
			{
				SetValue(SubDomainsProperty, value);
			}
		}

		private static void OnSubDomainsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BingMapsMapImagery map = d as BingMapsMapImagery;
			map.OnPropertyChanged(BingMapsMapImagery.SubDomainsPropertyName, e.OldValue, e.NewValue);
		}

		internal const string CultureNamePropertyName = "CultureName";

		public static readonly DependencyProperty CultureNameProperty = DependencyProperty.Register("CultureName",
			typeof(string),
			typeof(BingMapsMapImagery),
			new PropertyMetadata(null, OnCultureNameChanged));

		public string CultureName
		{
			get
			{
				return (string)GetValue(CultureNameProperty);
			}
			set
			{
				SetValue(CultureNameProperty, value);
			}
		}

		private static void OnCultureNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BingMapsMapImagery map = d as BingMapsMapImagery;
			map.OnPropertyChanged(BingMapsMapImagery.CultureNamePropertyName, e.OldValue, e.NewValue);
		}

		/// <summary>
		/// Runs for every property change. A name that no case matches still reaches
		/// OnPropertyUpdated at the end.
		/// </summary>
		private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				case CultureNamePropertyName:
					this.BingView.OnCultureNamePropertyChanged();
					this.View.NeedsRefresh();
					break;
				case TilePathPropertyName:
					this.BingView.OnTilePathPropertyChanged();
					this.View.NeedsRefresh();
					break;
				case SubDomainsPropertyName:
					// The handler moves from the old collection to the new one. Without this,
					// edits to a replaced collection would still trigger refreshes, and edits to
					// the new one would trigger none. A null on either side is skipped.
					var oldValues = (ObservableCollection<string>)oldValue;
					var newValues = (ObservableCollection<string>)newValue;
					if (oldValues != null)
					{
						oldValues.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(subDomains_CollectionChanged);
					}
					if (newValues != null)
					{
						newValues.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(subDomains_CollectionChanged);
					}
					this.BingView.OnSubDomainsPropertyChanged();
					this.View.NeedsRefresh();
					break;
			}
			this.OnPropertyUpdated(propertyName, oldValue, newValue);
		}

		/// <summary>
		/// Refreshes on any add, remove or replace inside the current SubDomains collection.
		/// </summary>
		void subDomains_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			this.View.NeedsRefresh();
		}

		public BingMapsMapImagery()
			: base(new BingMapsTileSource())
		{
			// BingView is assigned only in OnViewCreated, so the view must already exist once base
			// construction ends, or this call fails.
			this.BingView.OnInit();
		}

		#region BingMapsMapImagery

		protected override GeographicMapImageryView CreateView()
		{
			return new BingMapsMapImageryView(this);
		}

		protected override void OnViewCreated(GeographicMapImageryView view)
		{
			base.OnViewCreated(view);
			this.BingView = (BingMapsMapImageryView)view;
		}

		#endregion
	}
}
