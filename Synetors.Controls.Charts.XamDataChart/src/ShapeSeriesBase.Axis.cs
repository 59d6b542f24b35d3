using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
	public abstract partial class ShapeSeriesBase
	{
		#region Constants
		/// <summary>
		/// These names must match the registered dependency property names, because
		/// PropertyUpdatedOverride switches on them to sync the cached axes.
		/// </summary>
		internal const string XAxisPropertyName = "XAxis";
		internal const string YAxisPropertyName = "YAxis";
		#endregion // "Constants"


		#region Synetors internal


		#region XAxis

		#region XAxis dependency property


		/// <summary>
		/// Identifies the XAxis dependency property
		/// </summary>
		public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(
			XAxisPropertyName,
			typeof( NumericXAxis ),
			typeof( ShapeSeriesBase ),
			new PropertyMetadata( null, new PropertyChangedCallback( delegate( DependencyObject sender, DependencyPropertyChangedEventArgs e )
			{
				( sender as ShapeSeriesBase ).RaisePropertyChanged( XAxisPropertyName, e.OldValue, e.NewValue );
			} ) ) );
		#endregion //XAxis dependency property

		#region XAxis Property

		/// <summary>
		/// Gets or sets the effective x-axis for the current object.
		/// </summary>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
		public NumericXAxis XAxis
		{
			// Typed as NumericXAxis, so only numeric horizontal axes can be bound.
			get
			{
				return (NumericXAxis)this.GetValue( ShapeSeriesBase.XAxisProperty );
			}

			set
			{
				this.SetValue( ShapeSeriesBase.XAxisProperty, value );
			}
		}
		#endregion //XAxis Property

		#endregion //XAxis


		#region YAxis

		#region YAxis dependency property


		/// <summary>
		/// Identifies the YAxis dependency property
		/// </summary>
		public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(
			YAxisPropertyName,
			typeof( NumericYAxis ),
			typeof( ShapeSeriesBase ),
			new PropertyMetadata( null, new PropertyChangedCallback( delegate( DependencyObject sender, DependencyPropertyChangedEventArgs e )
			{
				( sender as ShapeSeriesBase ).RaisePropertyChanged( YAxisPropertyName, e.OldValue, e.NewValue );
			} ) ) );
		#endregion //YAxis dependency property

		#region YAxis Property

		/// <summary>
		/// Gets or sets the effective y-axis for the current object.
		/// </summary>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
		public NumericYAxis YAxis
		{
			// Typed as NumericYAxis, so only numeric vertical axes can be bound.
			get
			{
				return (NumericYAxis)this.GetValue( ShapeSeriesBase.YAxisProperty );
			}

			set
			{
				this.SetValue( ShapeSeriesBase.YAxisProperty, value );
			}
		}
		#endregion //YAxis Property

		#endregion //YAxis

		#endregion //Synetors internal


		#region Private Members

		#region _xAxis
		/// <summary>
		/// XAxis in a valid state to be the primary consumer of this series
		/// </summary>
		private NumericXAxis _xAxis;
		#endregion //_xAxis

		#region _yAxis
		/// <summary>
		/// YAxis in a valid state to be the primary consumer of this series
		/// </summary>
		private NumericYAxis _yAxis;
		#endregion //_yAxis

		#endregion //Private Members
	}
}
