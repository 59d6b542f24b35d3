using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	internal class NumericXAxisView : StraightNumericAxisBaseView
	{
		/// <summary>
		/// Initializes the <see cref="NumericXAxisView"/>
		/// </summary>
		/// <param name="model">The model.</param>
		public NumericXAxisView(NumericXAxis model) : base(model)
		{
			// Kept with its concrete type so X-axis members are reachable without casting Model.
			this.XModel = model;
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

		/// <summary>
		/// Gets or sets the X axis model.
		/// </summary>
		/// <value>The X axis model.</value>
		protected NumericXAxis XModel
		{
			get;
			set;
		}

	}
}
