/*
 * Typed view for CloudMade imagery; it binds the model's Key and Parameter to the tile source.
 */
using System.Windows;
using System.Windows.Data;

namespace Synetors.Controls.Maps
{
	internal class CloudMadeMapImageryView : GeographicMapImageryView
	{
		protected CloudMadeMapImagery CloudModel { get; set; }

		public CloudMadeMapImageryView(CloudMadeMapImagery model)
			: base(model)
		{
			this.CloudModel = model;
		}

		#region Key
		internal void OnKeyPropertyChanged()
		{
			
		}
		#endregion Key

		#region Parameter
		internal void OnParameterPropertyChanged()
		{
			
		}
		#endregion Parameter

		#region initalization
		/// <summary>
		/// Sets one-way bindings by path from the model, so later changes reach the tile source.
		/// </summary>
		internal void OnInit()
		{
			BindingOperations.SetBinding(this.CloudModel.TileSource, CloudMadeTileSource.KeyProperty, new Binding("Key") { Source = this.CloudModel });
			BindingOperations.SetBinding(this.CloudModel.TileSource, CloudMadeTileSource.ParameterProperty, new Binding("Parameter") { Source = this.CloudModel });
		}
		#endregion
	}
}
