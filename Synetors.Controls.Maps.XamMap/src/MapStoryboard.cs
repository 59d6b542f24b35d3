/*
 * Drives short timer-based hover animations for map elements and holds label layout data.
 * MapStoryboard moves a progress value between 0 and 1 on a DispatcherTimer. It calls the
 * subclass's Store before a forward run that starts from rest, Frame on each tick, and Restore
 * when progress falls back to 0 or End is called. HoverStoryboard uses these hooks to lighten an
 * element's fill and widen its stroke, writing only while the element still holds the values it
 * last set. MapLabel and LabelTextBlock pair a label's placement data with the control that shows
 * its text.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Synetors.Controls.Maps
{
	/// <exclude />
	internal class MapStoryboardEndEventArgs : EventArgs
	{
		/// <exclude />
		public MapStoryboardEndEventArgs()
		{
		}
	}

	internal abstract class MapStoryboard
	{
		/// <exclude />
		public MapElement Element { get; private set; }

		/// <summary>
		/// P is progress, clamped to 0..1, and D is the signed step added to it on every tick.
		/// </summary>
		private DispatcherTimer Timer { get; set; }
		private double P { get; set; }
		private double D { get; set; }

		/// <exclude />
		protected abstract void Store();

		/// <exclude />
		protected abstract void Frame(double p);

		/// <exclude />
		protected abstract void Restore();

		/// <exclude />
		protected MapStoryboard(MapElement element)
		{
			this.P = 0;
			this.D = 0.2;
			this.Element = element;
			this.Timer = new DispatcherTimer();
			// At 30 ms per tick and a step of 0.2, a full run from 0 to 1 takes five ticks, about
			// 150 ms.
			this.Timer.Interval = TimeSpan.FromMilliseconds(30);
			this.Timer.Tick += new EventHandler(Timer_Tick);
		}

		/// <exclude />
		public void Begin()
		{
			// Begin always sets the direction to forward. Store runs only when the timer is idle
			// and P is at 0, so a restart mid-animation or at full progress keeps the values
			// captured first.
			this.D = 0.2;
			if (!this.Timer.IsEnabled)
			{
				if (this.P == 0)
					this.Store();
				this.Timer.Start();
			}
		}

		/// <exclude />
		public void Forward()
		{
			// Only the sign of D flips, so the step size is kept.
			if (this.D < 0)
				this.D = -this.D;
			if (!this.Timer.IsEnabled)
			{
				if (this.P == 0)
					this.Store();
				this.Timer.Start();
			}
		}

		/// <exclude />
		public void Reverse()
		{
			// Reverse never calls Store; it plays back from the current progress and relies on
			// values captured by an earlier forward run.
			if (this.D > 0)
				this.D = -this.D;
			if (!this.Timer.IsEnabled)
				this.Timer.Start();
		}

		/// <exclude />
		public void End()
		{
			if (this.Timer.IsEnabled)
				this.Timer.Stop();
			// Progress returns to 0 so the next Begin or Forward captures fresh values through
			// Store.
			this.P = 0;
			this.Restore();
		}

		/// <exclude />
		public event MapStoryboardEndEventHandler UltraStoryboardEnd;

		/// <exclude />
		protected void OnEnd(MapStoryboardEndEventArgs ea)
		{
			if (this.UltraStoryboardEnd != null)
				this.UltraStoryboardEnd(this, ea);
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			// Clamping makes progress land exactly on 1 or 0 despite floating-point drift, so the
			// stop tests below are reached.
			this.P = MathUtil.Clamp(this.P + this.D, 0.0, 1.0);

			this.Frame(this.P);

			// At 1 the timer only stops, which leaves the element fully animated until Reverse or
			// End.
			if (this.P == 1)
			{
				this.Timer.Stop();
			}
			else if (this.P == 0)
			{
				this.Timer.Stop();
				this.Restore();
			}
		}
	}

	internal class HoverStoryboard : MapStoryboard
	{
		Brush fillStore;
		Brush fillBegin;
		Brush fillEnd;

		public double strokeStore;
		double strokeThicknessBegin;
		double strokeThicknessEnd;

		/// <summary>
		/// These hold the values this storyboard last wrote. Frame and Restore overwrite a property
		/// only while it still holds them, so a fill or thickness set elsewhere during the
		/// animation is left alone.
		/// </summary>
		Brush _lastBrush;
		double _lastTrokeThickness;

		/// <exclude />
		public HoverStoryboard(MapElement element) : base(element) { }

		/// <exclude />
		protected override void Store()
		{
			this.fillStore = this.Element.Fill;
			this.fillBegin = BrushUtil.Duplicate(this.Element.ActualFill);
			// The fill interpolates from the element's current actual fill toward a version of it
			// lightened by 0.50.
			this.fillEnd = BrushUtil.GetLightened(fillBegin, 0.50);
			this.strokeStore = this.Element.StrokeThickness;
			this.strokeThicknessBegin = this.Element.ActualStrokeThickness;
			this.strokeThicknessEnd = 4;
			this._lastBrush = fillStore;
			this._lastTrokeThickness = strokeStore;
		}

		/// <exclude />
		protected override void Frame(double p)
		{
			// This is a reference comparison, so any other brush assigned since the last frame
			// stops the fill animation.
			if (Element.GetValue(MapElement.FillProperty) == _lastBrush)
			{
				this._lastBrush = BrushUtil.GetInterpolation(this.fillBegin, p, fillEnd, InterpolationMode.HSV);
				this.Element.SetValue(MapElement.FillProperty, this._lastBrush);
			}

			if (System.Convert.ToDouble(Element.GetValue(MapElement.StrokeThicknessProperty)) == this._lastTrokeThickness)
			{
				// This is a linear blend toward 4; for example, a begin thickness of 1 and p of
				// 0.4 give 1 + 0.4 × 3 = 2.2.
				this._lastTrokeThickness = this.strokeThicknessBegin + p * (this.strokeThicknessEnd - this.strokeThicknessBegin);
				this.Element.SetValue(MapElement.StrokeThicknessProperty, this._lastTrokeThickness);
			}
		}

		/// <exclude />
		protected override void Restore()
		{
			if (Element.GetValue(MapElement.FillProperty) == _lastBrush)
			{
				this._lastBrush = this.fillStore;
				this.Element.SetValue(MapElement.FillProperty, this.fillStore);
			}

			if (System.Convert.ToDouble(Element.GetValue(MapElement.StrokeThicknessProperty)) == this._lastTrokeThickness)
			{
				this._lastTrokeThickness = strokeStore;
				this.Element.SetValue(MapElement.StrokeThicknessProperty, this.strokeStore);
			}
		}
	}

	internal class MapLabel
	{

		/// <exclude />
		public LabelTextBlock TextBlock { get; set; }

		/// <exclude />
		public LabelTextBlock ShadowTextBlock { get; set; }

		/// <exclude />
		public double ScaledValue { get; set; }

		/// <exclude />
		public Size Size
		{
			get
			{
				// The text is measured with the text block's font family, size, flow direction and
				// foreground under the helper's culture.
				var textBlock = this.TextBlock.TextBlock;
				var text = new FormattedText(textBlock.Text, CultureInfoHelper.CultureToUse, textBlock.FlowDirection,
					new Typeface(textBlock.FontFamily.Source), textBlock.FontSize, textBlock.Foreground);
				return new Size(text.Width, text.Height);
			}
		}

		/// <exclude />
		public double Center { get; set; }

		/// <exclude />
		public int Row { get; set; }
	}

	/// <exclude />
	internal class LabelTextBlock : System.Windows.Controls.ContentControl
	{
		MapLabel _label;

		/// <exclude />
		internal MapLabel Label
		{
			get { return this._label; }
			set { this._label = value; }
		}

		System.Windows.Controls.TextBlock _textBlock;

		/// <exclude />
		internal System.Windows.Controls.TextBlock TextBlock
		{
			get { return this._textBlock; }
			set { this._textBlock = value; }
		}

		/// <exclude />
		public LabelTextBlock(MapLabel l, System.Windows.Controls.TextBlock tb)
		{
			this.Label = l;
			this.TextBlock = tb;
			this.Content = this.TextBlock;
		}
	}
}
