/*
 * Typed view for the Bing imagery; its OnInit connects the model's properties to its tile source.
 */
using System.Windows;
using System.Windows.Data;

namespace Synetors.Controls.Maps
{
	internal class BingMapsMapImageryView : GeographicMapImageryView
	{
		protected BingMapsMapImagery BingModel { get; set; }

		public BingMapsMapImageryView(BingMapsMapImagery model)
			: base(model)
		{
			this.BingModel = model;
		}

		#region Tile Path
		internal void OnTilePathPropertyChanged()
		{
			
		}
		#endregion Tile Path

		#region Culture Name
		internal void OnCultureNamePropertyChanged()
		{
			
		}
		#endregion Culture Name

		#region SubDomains
		internal void OnSubDomainsPropertyChanged()
		{
			
		}
		#endregion SubDomains

		#region initalization
		/// <summary>
		/// Binds TilePath, SubDomains and CultureName on the tile source one-way from the model by
		/// property path. After this, later changes on the model flow into the tile source.
		/// </summary>
		internal void OnInit()
		{
			BindingOperations.SetBinding(this.BingModel.TileSource, 
				BingMapsTileSource.TilePathProperty, 
				new Binding("TilePath") { Source = this.BingModel });

			BindingOperations.SetBinding(this.BingModel.TileSource, 
				BingMapsTileSource.SubDomainsProperty, 
				new Binding("SubDomains") { Source = this.BingModel });

			BindingOperations.SetBinding(this.BingModel.TileSource, 
				BingMapsTileSource.CultureNameProperty, 
				new Binding("CultureName") { Source = this.BingModel });
		}
		#endregion
	}
}
