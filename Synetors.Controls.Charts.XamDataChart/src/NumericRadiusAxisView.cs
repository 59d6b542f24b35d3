using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	internal class NumericRadiusAxisView : NumericAxisBaseView
	{
		/// <summary>
		/// Initializes the <see cref="NumericRadiusAxisView"/>
		/// </summary>
		/// <param name="model">The model.</param>
		public NumericRadiusAxisView(NumericRadiusAxis model) : base(model)
		{
			// Kept with its concrete type so radius-axis members are reachable without casting
			// Model.
			this.NumericRadiusModel = model;
		}

		/// <summary>
		/// Called when [template provided].
		/// </summary>
		public override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
			// Runs after the base call so the template parts exist before the radius axis is drawn
			// into them.
			this.Model.RenderAxis(false);
		}

		/// <summary>
		/// Gets or sets the numeric radius model.
		/// </summary>
		/// <value>The numeric radius model.</value>
		protected NumericRadiusAxis NumericRadiusModel
		{
			get;
			set;
		}

	}
}
