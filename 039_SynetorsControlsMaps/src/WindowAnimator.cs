/*
 * Animates the viewport from its last target center and scale to a new one by setting the root
 * canvas's render transform and clip. Start moves the previous target into the Min fields and
 * stores the new one in the Max fields. It then either runs a 20 ms timer or, when animation is
 * off or suspended, applies the end state at once. Each tick turns elapsed time into a progress p
 * from 0 to 1, eases it by WindowAnimationMode and calls UpdateTransform. UpdateTransform
 * refreshes scale-dependent layer content when the scale changes and finalizes every layer at p =
 * 1.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Animates transformations on the MapViewport.
	/// </summary>
	internal class WindowAnimator
	{
		private MapViewport Viewport;

		/// <summary>
		/// Max is the current target and Min the previous one. The constructor sets the target to
		/// (0, 0) at scale 1, so the first Start animates from there.
		/// </summary>
		private System.Windows.Point CenterMax;
		private double ScaleMax;

		private System.Windows.Point CenterMin;
		private double ScaleMin;

		/// <summary>
		/// The scale applied on the previous frame, so layer content is refreshed only when the
		/// scale actually changes.
		/// </summary>
		private double PreviousScale;

		private System.DateTime StartTime;

		/// <summary>
		/// Initializes a new instance of the WindowAnimator class.
		/// </summary>
		/// <param name="viewport">The MapViewport to animate.</param>
		public WindowAnimator(MapViewport viewport)
		{
			this.Viewport = viewport;
			this.CenterMax = new Point(0, 0);
			this.ScaleMax = 1.0;
		}

		/// <summary>
		/// The relative scale runs linearly from ScaleMin to ScaleMax and is multiplied by the
		/// map's ViewportScale. The screen point where CenterMax is drawn runs from where the old
		/// view (CenterMin, ScaleMin) placed it to the viewport rectangle's center. Example:
		/// ScaleMin 1, ScaleMax 3 and p 0.5 give relative scale 2.
		/// </summary>
		private void UpdateTransform(double p)
		{
			Matrix matrix = new Matrix();
			
			double scale = this.ScaleMin + p * (this.ScaleMax - this.ScaleMin);

			Point netCenter = this.CenterMax;
			Point prevCenter = this.Viewport.Map.ViewportMatrix(this.CenterMin, this.ScaleMin, false).Transform(this.CenterMax);
			Point currCenter = RectUtil.GetCenter(this.Viewport.Map.ViewportRect);
			Point center = new Point(prevCenter.X + p * (currCenter.X - prevCenter.X), prevCenter.Y + p * (currCenter.Y - prevCenter.Y));

			double viewportScale = this.Viewport.Map.ViewportScale * scale;

			matrix.M11 = viewportScale;
			matrix.M12 = 0;
			matrix.M21 = 0;
			matrix.M22 = viewportScale;
			// These offsets map CenterMax exactly onto center: CenterMax times the scale, minus
			// the same amount, plus center.
			matrix.OffsetX = -netCenter.X * viewportScale + center.X;
			matrix.OffsetY = -netCenter.Y * viewportScale + center.Y;

			// The viewport rectangle mapped back through the inverse transform is the visible area
			// in canvas coordinates. Clipping to it limits drawing to what is on screen, and an
			// existing RectangleGeometry is reused.
			Rect rectInverse = Synetors.MatrixUtil.Transform(Synetors.MatrixUtil.GetInverse(matrix), this.Viewport.Rect);

			if (this.Viewport.RootCanvas.Clip != null && this.Viewport.RootCanvas.Clip is RectangleGeometry)
			{
				((RectangleGeometry)this.Viewport.RootCanvas.Clip).Rect = rectInverse;
			}
			else
			{
				this.Viewport.RootCanvas.Clip = new RectangleGeometry() { Rect = rectInverse };
			}

			this.Viewport.RootCanvas.RenderTransform = new MatrixTransform() { Matrix = matrix };

			// Only layers that are visible and whose scale range includes WindowScale, bounds
			// inclusive, are refreshed. Each element not culled as invisible refreshes its
			// scale-dependent properties and is placed with one SmartPlacer per layer, set from
			// that layer's overlap and fade.
			if (this.PreviousScale != viewportScale)
			{
				double currentViewportScale = this.Viewport.Map.ViewportScale * scale;
				this.Viewport.CurrentViewportScale = currentViewportScale;
				
				this.Viewport.CreateGridContent();

				for (int i = 0; i < this.Viewport.Map.Layers.Count; i++)
				{
					MapLayer layer = this.Viewport.Map.Layers[i];

					if (layer.IsVisible && 
						(this.Viewport.Map.WindowScale >= layer.VisibleFromScale) && 
						(this.Viewport.Map.WindowScale <= layer.VisibleToScale))
					{
						layer.CurrentViewportScale = currentViewportScale;

						Synetors.SmartPlacer placer = new Synetors.SmartPlacer();
						placer.Overlap = layer.SmartOverlap;
						placer.Fade = layer.SmartFade;

						for (int j = 0; j < layer.Elements.Count; j++)
						{
							if (layer.Elements[j].CullFlag != MapElementCullFlag.Invisible)
							{
								layer.Elements[j].RefreshScaleDependentProperties();
								layer.Elements[j].Place(placer);
							}
						}
					}
				}
			}

			// On the final frame every layer, visible or not, gets the final scale, a clip reset,
			// its animation flag cleared and a full RenderWindow(true), pairing with the flag and
			// RenderWindow(false) set in Start.
			if (p == 1)
			{
				double activeViewportScale = this.Viewport.Map.ViewportScale * scale;
				this.Viewport.ResetClip = true;
				this.Viewport.CurrentViewportScale = activeViewportScale;
				this.Viewport.CreateGridContent();
				for (int i = 0; i < this.Viewport.Map.Layers.Count; i++)
				{
					MapLayer layer = this.Viewport.Map.Layers[i];
					layer.CurrentViewportScale = activeViewportScale;
					layer.ResetClip = true;
					layer.IsAnimationRunning = false;
					layer.RenderWindow(true);
				}
			}

			if (this.Viewport.MultiScaleImage != null && this.Viewport.Map.MapTileSource != null)
			{
				this.Viewport.UpdateMultiScaleImageViewport(rectInverse);
			}

			this.PreviousScale = viewportScale;
		}

		/// <summary>
		/// Starts an animation that centers the MapViewport on a specified point and zooms to a specified scale.
		/// </summary>
		/// <param name="centerMax">A point in geographic coordinates that becomes the center of the viewport.</param>
		/// <param name="scaleMax">The zoom scale.</param>
		public void Start(Point centerMax, double scaleMax)
		{
			// Taking the old target as the start means a Start issued mid-animation begins from
			// the previous target, not from the frame currently shown.
			this.CenterMin = this.CenterMax;
			this.ScaleMin = this.ScaleMax;

			this.CenterMax = centerMax;
			this.ScaleMax = scaleMax;

			bool run = this.Viewport.Map.WindowAnimationMode != MapWindowAnimationMode.None && !this.Viewport.Map.SuspendAnimation;

			if (run)
			{
				foreach (MapLayer layer in this.Viewport.Map.Layers)
				{
					layer.IsAnimationRunning = true;
                    layer.RenderWindow( false );
				}

				if (this.Timer == null)
				{
					this.Timer = new System.Windows.Threading.DispatcherTimer();
				}

				// MinValue tells the first tick to record the start time, so timing begins at that
				// tick. Calling Start while the timer is running restarts timing.
				this.StartTime = DateTime.MinValue;

				if (!this.Timer.IsEnabled)
				{
					this.Timer.Start();
				}
			}
			else
			{
				if (this.Timer != null)
				{
					this.Timer.Stop();
				}

				this.UpdateTransform(1.0);
			}
		}

		private System.Windows.Threading.DispatcherTimer _timer;

		/// <summary>
		/// Assigning a timer unhooks Tick from the old one and hooks the new one with a 20 ms
		/// interval, so assigning null just detaches the handler.
		/// </summary>
		private System.Windows.Threading.DispatcherTimer Timer
		{
			get
			{
				return this._timer;
			}

			set
			{
				System.Windows.Threading.DispatcherTimer timer = this._timer;

				if (timer != null)
				{
					timer.Tick -= this.windowTimer_Tick;
				}

				this._timer = value;

				if (this._timer != null)
				{
					this._timer.Interval = TimeSpan.FromMilliseconds(20.0f);
					this._timer.Tick += this.windowTimer_Tick;
				}
			}
		}

		private void windowTimer_Tick(object sender, EventArgs e)
		{
			XamMap map = this.Viewport.Map;

			// Check for the map and return after stopping our timer if the map has been removed from the map tree.
			if (map == null || !map.HasViewportMatrix)
			{
				this.Timer.Stop();

				this.Timer = null;
				return;
			}

			if (this.StartTime == DateTime.MinValue)
			{
				this.StartTime = DateTime.Now;
			}

			// Ticks are 100 ns, and the integer division before the double conversion gives whole
			// milliseconds: 253,000 ticks become 25.
			double elapsed = (DateTime.Now - this.StartTime).Ticks / 10000;
			double duration = map.WindowAnimationDuration.TotalMilliseconds;

			// Durations of 1 ms or less jump straight to the end. Example: 250 ms elapsed of 1000
			// gives p 0.25.
			double p = duration > 1 ? MathUtil.Clamp(elapsed / duration, 0, 1) : 1;

			if (p == 1 || map.WindowAnimationMode == MapWindowAnimationMode.None)
			{
				this.UpdateTransform(1.0);
			}
			else
			{
				switch (map.WindowAnimationMode)
				{
					case MapWindowAnimationMode.Linear:
						this.UpdateTransform(p);
						break;
					case MapWindowAnimationMode.Logarithmic:
						// This eases out: p 0.5 gives ln(1 + 0.5 × 1.582), about 0.58, so most of
						// the motion happens early.
						this.UpdateTransform(Math.Log(1 + p * Math.E / (Math.E - 1)));
						break;
					case MapWindowAnimationMode.Trigonometric:
						// This eases in and out: p 0.25 gives 0.5 − 0.5 × cos(π/4), about 0.15,
						// and p 0.5 gives exactly 0.5.
						this.UpdateTransform(0.5 - 0.5 * Math.Cos(Math.PI * p));
						break;
				}
			}

			if (p == 1)
			{
				this.Timer.Stop();
				
				// Dropping the timer after the final frame makes the next Start create and hook a
				// fresh one.
				this.Timer = null;
			}
		}
	}
}
