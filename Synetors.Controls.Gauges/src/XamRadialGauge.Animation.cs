using System.Runtime.CompilerServices;
using System.Windows.Media.Animation;
using Synetors.DataVisualization;

namespace Synetors.Controls.Gauges
{
	#region XamRadialGauge
	public partial class XamRadialGauge
	{
		#region Animation

		#region Animating
		/// <summary>
		/// Gets a value indicating whether the XamRadialGauge is currently running an animation.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The Animating property returns whether or not the gauge is currently running an animated transition.
		/// </para>
		/// </remarks>
		[XamSuppressWidgetMember]
		public bool Animating
		{
			get
			{
                // Reflects the animator's own state, not TransitionProgress.
                return this.Animator.AnimationActive();
			}
		}
		#endregion //Animating

		#region Animator
		/// <summary>
		/// Gets or sets an Animator
		/// </summary>
		protected internal DoubleAnimator Animator { get; set; }
		#endregion //Animator

		#region TransitionProgress

		#region Semi-Private Methods

		void Animator_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Each animator property change pushes the progress into the gauge, which redraws the
			// interpolated frame or finishes the transition.
			this.TransitionProgress = this.Animator.TransitionProgress;
		}

		#endregion //Semi-Private Methods

		#endregion //TransitionProgress

		#endregion // Animation
	}
	#endregion
}
