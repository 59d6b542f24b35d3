using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	internal class NumericYAxisView : StraightNumericAxisBaseView
	{
		/// <summary>
		/// Initializes the <see cref="NumericYAxisView"/>
		/// </summary>
		/// <param name="model">The model.</param>
		public NumericYAxisView(NumericYAxis model) : base(model)
		{
			// Kept with its concrete type so Y-axis members are reachable without casting Model.
			this.YModel = model;
		}

		/// <summary>
		/// Gets or sets the Y axis model.
		/// </summary>
		/// <value>The Y axis model.</value>
		protected NumericYAxis YModel
		{
			get;
			set;
		}

		/// <summary>
		/// Called when [template provided].
		/// </summary>
		public override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
			// Runs after the base call so the template parts exist before the axis is drawn.
			this.Model.RenderAxis(false);
		}

	}
}
