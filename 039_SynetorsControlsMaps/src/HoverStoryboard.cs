/*
 * Animates a map element on hover. The fill moves by HSV interpolation toward a copy lightened by
 * 0.5, and the stroke thickness moves toward 4. Restore puts back the values captured by Store.
 * Store must run first because it seeds _lastBrush and _lastTrokeThickness. Frame and Restore
 * compare the element's current values against these before every write, so a value set elsewhere
 * during the animation is not overwritten.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Synetors;

namespace Synetors.Controls.Maps
{
	internal class HoverStoryboard : MapStoryboard
	{
		Brush fillStore, fillBegin, fillEnd;
		public double strokeStore;
		double strokeThicknessBegin, strokeThicknessEnd;

		public HoverStoryboard(MapElement element)
			: base(element) { }

		protected override void Store()
		{
			this.fillStore = this.Element.Fill;
			this.fillBegin = this.Element.ActualFill.Duplicate();
			this.fillEnd = this.fillBegin.GetLightened(0.5);
			this.strokeStore = this.Element.StrokeThickness;
			this.strokeThicknessBegin = this.Element.ActualStrokeThickness;
			// The hover always grows the stroke toward a fixed 4, whatever the starting thickness.
			this.strokeThicknessEnd = 4;

			this._lastBrush = fillStore;
			this._lastTrokeThickness = strokeStore;
		}

		// This function is called to update the animated function
		protected override void Frame(double p)
		{
			// GetValue returns object, so == compares references: the fill is replaced only while
			// it is still the brush this storyboard last stored or set.
			if (Element.GetValue(MapElement.FillProperty) == _lastBrush)
			{
				_lastBrush = Synetors.BrushUtil.GetInterpolation(fillBegin, p, fillEnd, InterpolationMode.HSV);
				this.Element.SetValue(MapElement.FillProperty, _lastBrush);
			}

			if (Convert.ToDouble(this.Element.GetValue(MapElement.StrokeThicknessProperty)) == this._lastTrokeThickness)
			{
				// Linear step: going from 1 to 4, p = 0.5 gives 2.5.
				this._lastTrokeThickness = this.strokeThicknessBegin + p * (this.strokeThicknessEnd - this.strokeThicknessBegin);
				this.Element.SetValue(MapElement.StrokeThicknessProperty, _lastTrokeThickness);
			}
		}

		Brush _lastBrush;
		double _lastTrokeThickness;

		// This function is called to restore the element when the animation is reset
		protected override void Restore()
		{
			if (this.Element.GetValue(MapElement.FillProperty) == this._lastBrush)
			{
				this._lastBrush = this.fillStore;
				this.Element.SetValue(MapElement.FillProperty, this.fillStore);
			}

			if (Convert.ToDouble(this.Element.GetValue(MapElement.StrokeThicknessProperty)) == this._lastTrokeThickness)
			{
				this._lastTrokeThickness = this.strokeStore;
				this.Element.SetValue(MapElement.StrokeThicknessProperty, this.strokeStore);
			}
		}
	}
}
