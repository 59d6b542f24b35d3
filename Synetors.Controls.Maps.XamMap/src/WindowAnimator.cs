/*
 * Animates the map window from its previous center and scale to a new one by applying a transform
 * and clip to the viewport's root canvas on a 20 ms timer. Start moves the last target into the
 * "Min" fields and stores the new target in the "Max" fields, then either starts the timer or
 * jumps to the end. Each tick turns elapsed time into progress from 0 to 1, shaped by the
 * animation mode, and UpdateTransform draws that frame. At progress 1 it resets clips and
 * re-renders every layer at the final scale.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Synetors;

namespace Synetors.Controls.Maps
{
	internal class WindowAnimator
	{
        MapViewport Viewport;

        Point CenterMin;
        /// <summary>
        /// The first Start animates from center (0,0) and scale 1, because these initial values
        /// become the starting point.
        /// </summary>
        Point CenterMax = new Point(0, 0);

        double ScaleMin;
        double ScaleMax = 1;
        /// <summary>
        /// Last zoom applied; scale-dependent element updates run only when the zoom changes
        /// between frames.
        /// </summary>
        double PreviousScale;

        /// <summary>
        /// DateTime.MinValue means the animation has not ticked yet; the first tick replaces it
        /// with the real start time.
        /// </summary>
        DateTime StartTime;

        private DispatcherTimer _timer;

        public WindowAnimator(MapViewport viewport)
        {
            this.Viewport = viewport;
        }

        /// <summary>
        /// Draws frame p, where 0 is the old view and 1 is the final view.
        /// </summary>
        private void UpdateTransform(double p)
        {
            Matrix m = new Matrix();

            // scale from the previous scale to the new scale
            double scale = this.ScaleMin + p * (this.ScaleMax - this.ScaleMin);

            // final location of the window center point
            Point c1 = this.CenterMax;

            // initial location of the window center point on the set viewport transform
            Point cv;

            // Position of the new center as it appeared under the old center and scale, so at p=0
            // the frame matches what was on screen.
            cv = this.Viewport.Map.ViewportMatrix(this.CenterMin, this.ScaleMin, false).Transform(this.CenterMax);

            // The target center slides from its old screen position to the middle of the viewport
            // as p goes from 0 to 1.
            Point cm = RectUtil.GetCenter(this.Viewport.Map.ViewportRect);
            // current location of the center
            Point c = new Point(
                cv.X + p * (cm.X - cv.X),
                cv.Y + p * (cm.Y - cv.Y));

            double zoom = this.Viewport.Map.ViewportScale * scale;

            m.M11 = zoom;
            m.M12 = 0;
            m.M21 = 0;
            m.M22 = zoom;
            // The offsets place the new center c1, scaled by zoom, at the interpolated screen
            // point c.
            m.OffsetX = -c1.X * zoom + c.X;
            m.OffsetY = -c1.Y * zoom + c.Y;

            // The clip is the viewport rectangle mapped back through the inverse transform, so
            // only the visible part of the canvas is drawn.
            Rect r = MatrixUtil.Transform(MatrixUtil.GetInverse(m), this.Viewport.Rect);

            // An existing RectangleGeometry clip is reused and only its Rect is updated.
            if (this.Viewport.RootCanvas.Clip != null && this.Viewport.RootCanvas.Clip is RectangleGeometry)
            {
                ((RectangleGeometry)this.Viewport.RootCanvas.Clip).Rect = r;
            }
            else
            {
                this.Viewport.RootCanvas.Clip = new
                    RectangleGeometry { Rect = r };
            }

            this.Viewport.RootCanvas.RenderTransform = new MatrixTransform { Matrix = m };

            if (this.PreviousScale != zoom)
            {
                double worldScale = this.Viewport.Map.ViewportScale * scale;
                this.Viewport.CurrentViewportScale = worldScale;
                this.Viewport.CreateGridContent();
                for (int i = 0; i < this.Viewport.Map.Layers.Count; i++)
                {
                    MapLayer layer = this.Viewport.Map.Layers[i];
                    // Only layers that are visible and within their scale range get
                    // scale-dependent refreshes during the animation, each with a fresh
                    // SmartPlacer.
                    if (layer.IsVisible &&
						this.Viewport.Map.WindowScale >= layer.VisibleFromScale &&
						this.Viewport.Map.WindowScale <= layer.VisibleToScale)
                    {
                        layer.CurrentViewportScale = worldScale;
                        SmartPlacer placer = new SmartPlacer
							{
                                Overlap = layer.SmartOverlap,
								Fade = layer.SmartFade
							};
                        for (int j = 0; j < layer.Elements.Count; j++)
                        {
                            if (layer.Elements[j].CullFlag != 0)
                            {
                                layer.Elements[j].RefreshScaleDependentProperties();
                                layer.Elements[j].Place(placer);
                            }
                        }
                    }
                }
            }

            // Final frame: clears the animating flag, resets clips and fully re-renders every
            // layer, whatever its visibility range.
            if (p == 1)
            {
				double worldScale = this.Viewport.Map.ViewportScale * scale;
                this.Viewport.ResetClip = true;
                this.Viewport.CurrentViewportScale = worldScale;
                this.Viewport.CreateGridContent();
                for (int i = 0; i < this.Viewport.Map.Layers.Count; i++)
                {
                    MapLayer layer = this.Viewport.Map.Layers[i];
                    layer.CurrentViewportScale = worldScale;
                    layer.ResetClip = true;
                    layer.IsAnimationRunning = false;
                    layer.RenderWindow(true);
                }
            }

            if (this.Viewport.MultiScaleImage != null && this.Viewport.Map.MapTileSource != null)
            {
                this.Viewport.UpdateMultiScaleImageViewport(r);
            }

            this.PreviousScale = zoom;
        }

        public void Start(Point centerMax, double scaleMax)
        {
			// The previous target becomes the new starting point, so a Start during a running
			// animation begins from the old target, not the frame on screen.
			this.CenterMin = this.CenterMax;
			this.ScaleMin = this.ScaleMax;
			this.CenterMax = centerMax;
			this.ScaleMax = scaleMax;

			// With animation off or suspended, any running timer is stopped and the final frame is
			// drawn at once.
			if ((this.Viewport.Map.WindowAnimationMode != MapWindowAnimationMode.None) && (!this.Viewport.Map.SuspendAnimation))
			{
				foreach (MapLayer layer in this.Viewport.Map.Layers)
				{
					layer.IsAnimationRunning = true;
					layer.RenderWindow(false);
				}

				if (this.Timer == null) { this.Timer = new DispatcherTimer(); }

				// Resetting the start time makes a retarget restart the clock while the running
				// timer keeps ticking.
				StartTime = DateTime.MinValue;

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

				UpdateTransform(1.0);
			}

        }

        void windowTimer_Tick(object sender, EventArgs e)
        {
            // return if map is detached
            XamMap map = this.Viewport.Map;
            // The timer is dropped when the map is gone or has no viewport matrix; assigning null
            // through the property also unhooks the Tick handler.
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

            // Dividing ticks by 10000 gives whole milliseconds, since a tick is 100 ns.
            double ms = (DateTime.Now - StartTime).Ticks / 10000;

            double total = map.WindowAnimationDuration.TotalMilliseconds;
            // scale 0-1
            double s = total > 1 ? MathUtil.Clamp(ms / total, 0.0, 1.0) : 1.0;

            // A duration of 1 ms or less gives s=1, so the final frame is drawn on the first tick.
            if (s == 1.0 || map.WindowAnimationMode == MapWindowAnimationMode.None)
            {
                UpdateTransform(1.0);
            }
            else
            {
                switch (map.WindowAnimationMode)
                {
                    case MapWindowAnimationMode.Linear:
                        {
                            UpdateTransform(s);
                        }
                        break;
                    case MapWindowAnimationMode.Logarithmic:
                        {
                            // Example: s=0.5 gives ln(1 + 0.5 × 1.582) = ln(1.791) ≈ 0.583, which
                            // moves quickly at first.
                            UpdateTransform(Math.Log(1 + s * System.Math.E / (System.Math.E - 1)));
                        }
                        break;
                    case MapWindowAnimationMode.Trigonometric:
                        {
                        // Example: s=0.25 gives 0.5 - 0.5 × 0.707 ≈ 0.146 and s=0.5 gives 0.5,
                        // which eases in and out.
                        UpdateTransform(0.5 - 0.5 * Math.Cos(Math.PI * s));
                        }
                        break;
                }
            }

            // The timer is discarded at the end, so the next animated Start creates a new one.
            if (s == 1.0)
            {
                this.Timer.Stop();
                this.Timer = null;
            }
        }

        /// <summary>
        /// Returns the timer instance.
        /// </summary>
        private DispatcherTimer Timer
        {
            get
            {
                return this._timer;
            }
            set
            {
                // Unhooking the old timer before replacing it keeps a discarded timer from still
                // driving frames; a new timer gets the 20 ms interval and the handler.
                if (this._timer != null)
                    this._timer.Tick -= this.windowTimer_Tick;

                _timer = value;

                if (this._timer != null)
                {
                    this._timer.Interval = TimeSpan.FromMilliseconds(20);
                    this._timer.Tick += new EventHandler(this.windowTimer_Tick);
                }
            }
        }

    }
}
