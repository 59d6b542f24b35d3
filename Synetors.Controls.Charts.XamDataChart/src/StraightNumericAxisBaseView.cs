using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace Synetors.Controls.Charts
{
	internal class StraightNumericAxisBaseView : NumericAxisBaseView
    {
		/// <summary>
		/// Initializes an new instance of the <see cref="StraightNumericAxisBaseView"/> class.
		/// </summary>
		/// <param name="model">The model.</param>
		public StraightNumericAxisBaseView(StraightNumericAxisBase model)
			: base(model)
		{
			this.StraightModel = model;			
		}

		protected StraightNumericAxisBase StraightModel { get; set; }

		#region Public methods

		#region BindScalerProperties
		/// <summary>
		/// Both ends are bound, not copied, so the scaler keeps mapping values with the axis's
		/// current range whenever the actual minimum or maximum is recalculated. Binding only one
		/// end would leave the other stale.
		/// </summary>
		internal void BindScalerProperties()
		{
			// bind scaler properties to view actual min/max
			BindingOperations.SetBinding(
				this.StraightModel.ActualScaler,
				NumericScaler.ActualMinimumValueProperty,
				new Binding("ActualMinimumValue") { Source = this.Model });
			BindingOperations.SetBinding(
				this.StraightModel.ActualScaler,
				NumericScaler.ActualMaximumValueProperty,
				new Binding("ActualMaximumValue") { Source = this.Model });
		} 
		#endregion //BindScalerProperties

		#endregion //Public methods		
	}
}
