/*
 * Holds two internal popup helpers: event args that wrap themselves in a public-facing counterpart
 * on demand, and a group of key-frame animations driven together. PopupAnimation.Play starts every
 * animation and counts completions on the caller's synchronization context, and the callback
 * receives whether Cancel was called since that Play.
 */
using Synetors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;

namespace Synetors.Controls.Layouts.Implementation
{
	#region PopupMeasuringContentSizeEventArgs

	///<summary>
	/// An eventargs object for <see cref="PopupMeasuringContentSize"/>
	/// </summary>
	[WpfWidgetNamespaceAttribute( "Synetors.Controls.Layouts" )]
	[WidgetAttribute]
	internal class PopupMeasuringContentSizeEventArgs : EventArgs, IWidgetInternalObject
	{
		#region Private Members
		#endregion //Private Members

		#region Internal Members

		#region CreateExternalObject

		/// <summary>
		/// Builds a new public wrapper around this instance, then raises a property change with an
		/// empty name, which by convention marks all properties as changed.
		/// </summary>
		internal virtual Synetors.Controls.Layouts.PopupMeasuringContentSizeEventArgs CreateExternalObject( )
		{
			var result = new Synetors.Controls.Layouts.PopupMeasuringContentSizeEventArgs( this );
			result.OnImplementation_PropertyChanged( string.Empty );

			return result;
		}

		#endregion //CreateExternalObject	

		#region ExternalObject
		internal Synetors.Controls.Layouts.PopupMeasuringContentSizeEventArgs ExternalObject;
		#endregion //ExternalObject

		#endregion //Internal Members

		#region Public Members

		#endregion //Public Members

		#region IWidgetInternalObject Members

		object IWidgetInternalObject.ExternalObject
		{
			// Uses the stored wrapper when set; otherwise the virtual factory builds a new one on
			// each read.
			get { return this.ExternalObject ?? this.CreateExternalObject( ); }
		}

		#endregion //IWidgetInternalObject Members
	}

	#endregion //PopupMeasuringContentSizeEventArgs

	#region PopupAnimation

	internal class PopupAnimation
	{
		/// <summary>
		/// Compared with Animations.Count to detect when the whole group has finished.
		/// </summary>
		private int _completedCount = 0;
		/// <summary>
		/// Set by Cancel and passed to the completion callback.
		/// </summary>
		private bool _isCanceled = false;
		public bool InProgress { get; set; }
		public List<IKeyFrameAnimation> Animations { get; private set; }

		public PopupAnimation()
		{
			this.Animations = new List<IKeyFrameAnimation>();
		}

		#region Methods

		/// <summary>
		/// Writes each frame's values straight to the target, only for properties listed in
		/// EffectProperties, through the accessor at the matching index; later frames overwrite
		/// earlier ones, so the last frame's value remains. Each animation must be a
		/// KeyFrameAnimationDirect or the cast throws.
		/// </summary>
		private void CommitFinalStyles()
		{
			for ( int i = 0; i < this.Animations.Count; i++ )
			{
				var animation = (KeyFrameAnimationDirect)this.Animations[i];

				for ( int i2 = 0; i2 < animation.Effect.Frames.Length; i2++ )
				{
					for ( int j = 0; j < animation.Effect.Frames[i2].Properties.Length; j++ )
					{
						UIElementPropertyId propertyId = animation.Effect.Frames[i2].Properties[j].PropertyId;

						for ( int index = 0; index < animation.Effect.EffectProperties.Length; index++ )
						{
							if ( animation.Effect.EffectProperties[index] == propertyId )
							{
								animation.Effect.EffectPropertyAccessors[index].SetValue( animation.Effect.Target, animation.Effect.Frames[i2].Properties[j].Value );
							}
						}

					}
				}
			}
		}

		public void Play( Action<bool> completedAction )
		{
			// Resetting both fields lets one instance be played again.
			this._isCanceled = false;
			this._completedCount = 0;

			this.InProgress = true;
			for ( int i = 0; i < this.Animations.Count; i++ )
			{
				this.Animations[i].Play();

				// FromCurrentSynchronizationContext throws when the calling thread has no
				// synchronization context.
				this.Animations[i].Finished.ContinueWith( ( t ) =>
				{
					this._completedCount++;

					// With three animations the callback fires on the third finish; with no
					// animations, or a null callback, InProgress stays true.
					if ( this._completedCount == this.Animations.Count && completedAction != null )
					{
						this.InProgress = false;
						completedAction( _isCanceled );
					}

				  }, TaskScheduler.FromCurrentSynchronizationContext() 
				);
			}
		}

		public void Cancel()
		{
			this._isCanceled = true;

			for ( int i = 0; i < this.Animations.Count; i++ )
			{
				if ( this.Animations[i].PlayState == KeyFrameAnimationPlayState.Running )
				{
					this.Animations[i].Cancel();
				}
			}
		}

		public void Reverse()
		{
			for ( int i = 0; i < this.Animations.Count; i++ )
			{
				this.Animations[i].Reverse();
			}
		}

		public void CommitStyles()
		{
			for ( int i = 0; i < this.Animations.Count; i++ )
			{
				this.Animations[i].CommitStyles();
			}
		}
		#endregion Methods
	}

	#endregion PopupAnimation
}
