using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	internal class NumericAngleAxisView : NumericAxisBaseView
	{
		/// <summary>
		/// Initializes the <see cref="NumericAngleAxisView"/>
		/// </summary>
		/// <param name="model">The model.</param>
		public NumericAngleAxisView(NumericAngleAxis model) : base(model)
		{
			// Kept with its concrete type so angle-axis code can reach NumericAngleAxis members
			// without casting Model.
			this.NumericAngleModel = model;
		}

		/// <summary>
		/// Called when [template provided].
		/// </summary>
		public override void OnTemplateProvided()
		{
			base.OnTemplateProvided();
			// Runs after the base call so the template parts exist before the axis is drawn into
			// them.
			this.Model.RenderAxis(false);
		}

		/// <summary>
		/// Gets or sets the numeric angle model.
		/// </summary>
		/// <value>The numeric angle model.</value>
		protected NumericAngleAxis NumericAngleModel
		{
			get;
			set;
		}

	}
}
