/*
 * Adds numeric behavior to the axis view. It binds the log base of the model's tickmark values,
 * decides which source formats abbreviated labels, and formats a single value label through the
 * axis renderer. Abbreviated formatting checks the model's event handler first and its binding
 * formatter second, and both methods use this same order.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Synetors.Controls.Charts
{
	internal class NumericAxisBaseView : AxisView
    {
		#region Constructor
		/// <summary>
		/// Initializes the <see cref="NumericAxisBaseView"/>.
		/// </summary>
		public NumericAxisBaseView(NumericAxisBase model)
			: base(model)
		{
			this.NumericModel = model;		
		}
		#endregion Constructor

        protected NumericAxisBase NumericModel { get; set; }

		#region Public methods

		#region BindLogarithmBaseToActualTickmarks
		internal void BindLogarithmBaseToActualTickmarks()
		{
			// The binding is attached to the current ActualTickmarkValues object. If the model
			// swaps in a new tickmark object, this method has to be called again.
			BindingOperations.SetBinding(
				this.NumericModel.ActualTickmarkValues,
				LogarithmicTickmarkValues.LogarithmBaseProperty,
				new Binding("LogarithmBase") { Source = this.Model });
		}
		#endregion //BindLogarithmBaseToActualTickmarks

		#endregion //Public methods	
    
		#region Private methods

		#region IsFormattingAbbreviatedLabel
		protected override bool IsFormattingAbbreviatedLabel()
		{
			return this.NumericModel.IsFormattingAbbreviatedLargeNumber;
		}
		#endregion //IsFormattingAbbreviatedLabel

		#region HasAbbreviatedLabelFormatting
		/// <summary>
		/// Internal method used to determine if any abbreviated label formatting role is assigned.
		/// </summary>
		/// <returns>True if arbbreviated label formatting is assigned.</returns>
		protected internal override bool HasAbbreviatedLabelFormatting()
		{
			// The checks run in the same order as in FormatAbbreviatedLabel, so this answers true
			// exactly when that method has a source to use.
			if (this.NumericModel.HasFormatAbbreviatedLabel())
			{
				return true;
			}
			if (this.NumericModel.AbbreviatedLabelBindingFormatter != null)
			{
				return true;
			}
			return false;
		}
		#endregion //HasAbbreviatedLabelFormatting

		#region FormatAbbreviatedLabel
		protected override string FormatAbbreviatedLabel(Object dataItem)
		{
			// When both a handler and a formatter exist, the handler wins. When neither exists,
			// the result is null.
			if (this.NumericModel.HasFormatAbbreviatedLabel())
			{
				return this.NumericModel.RaiseFormatAbbreviatedLabel(dataItem);
			}
			else if (this.NumericModel.AbbreviatedLabelBindingFormatter != null)
			{
				return this.NumericModel.AbbreviatedLabelBindingFormatter.Format(dataItem);
			}
			return null;
		}
		#endregion //FormatAbbreviatedLabel

		#region GetValueLabel
		protected internal override string GetValueLabel(double value)
		{
			// The rendering parameters are built from the axis viewport, the viewer's window rect,
			// the effective viewport and the content viewport. The label therefore reflects the
			// current zoom and scroll.
			AxisRenderingParametersBase parameters = this.NumericModel.Renderer.CreateRenderingParams(
				this.NumericModel.ViewportRect, 
				this.NumericModel.SeriesViewer.ActualWindowRect,
				this.NumericModel.GetCurrentEffectiveViewport(),
				this.NumericModel.GetContentViewport());

			// If the renderer cannot build parameters, no label is produced.
			if (parameters == null) return null;

			return (string)this.NumericModel.Renderer.GetLabel(parameters, value, -1, double.NaN);
		}
		#endregion //GetValueLabel

		#endregion Private methods		
	}
}
