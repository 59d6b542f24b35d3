using Synetors.Collections;
using Synetors.Controls.Schedules.Primitives;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using System.Runtime;

namespace Synetors.Controls.Schedules
{
	/// <summary>
	/// Provides base functionality for timescales.
	/// </summary>
	/// <seealso cref="Timescale"/>
	/// <seealso cref="TimescaleBand"/>
	/// <seealso cref="TimescaleUnit"/>
	/// <seealso cref="TimescaleUnitFormatter"/>
    public abstract class TimescaleBase : PropertyChangeNotifierExtended
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TimescaleBase"/>
		/// </summary>
		protected TimescaleBase()
		{
		}

		#endregion Constructor

		#region Base class overrides

		#region OnSubObjectPropertyChanged

		internal override void OnSubObjectPropertyChanged( object sender, string property, object extraInfo )
		{
			// A band's interval change can change which band is smallest, so the cached result is
			// dropped and recomputed on next access.
			if ( sender is TimescaleBandBase )
			{
				switch ( property )
				{
					case TimescalePropertyNames.IntervalsVersion:
						_smallestIntervalBand = null;
						break;
				}
			}
			else if ( sender == _visibleBands )
			{
				// Adding, removing or reordering visible bands also invalidates the cached
				// smallest band.
				_smallestIntervalBand = null;
			}

			base.OnSubObjectPropertyChanged( sender, property, extraInfo );
		}

		#endregion // OnSubObjectPropertyChanged

		#endregion // Base class overrides

		#region Properties

		#region Public Properties

		#region Scale

		private int _scale = 100;
		private ReadOnlyNotifyCollection<TimescaleBandBase> _visibleBands;
		/// <summary>
		/// Held weakly so the cache does not keep a removed band alive; a collected target reads as
		/// null.
		/// </summary>
		private WeakReference _smallestIntervalBand;

		/// <summary>
		/// Gets/sets a value indicating the percentage scale to apply to the view if <see cref="FitScaleType"/> of <see cref="TimescaleFitScaleType.None"/>; otherwise, indicates the computed scale and is read-only. The default value is 100.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property specifies the scale factor applied to the view to effectively zoom in/out to the specified percentage. For example a scale of 200 will zoom sizes to 2x and a scale of 50 will zoom sizes to .5. The default value of this property is 100 (resulting in a natural unscaled size).
		/// </para>
		/// <para class="body">
		/// A settable value must be not less than 25 and not greater than 1000.
		/// </para>
		/// </remarks>
		[DefaultValue( 100 )]
		public int Scale
		{
			get { return _scale; }
			set
			{
				// Accepted range is 25 to 1000 inclusive; for example 200 doubles sizes and 50
				// halves them.
				if ( value < 25 || value > 1000 )
					throw new ArgumentOutOfRangeException( Project.GetString( "LE_InvalidTimescaleScale" ) );

				this.SetField( ref _scale, value, PropertyNames.Scale );
			}
		}

		#endregion // Scale

		#region VisibleBands

		/// <summary>
		/// 	Returns a collection of all of the bands that are currently visible. Read-only.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The contents of the collection are not fixed and an item may be added or removed at any time.
		/// </para>
		/// </remarks>
		[Browsable( false )]
		public ReadOnlyNotifyCollection<TimescaleBandBase> VisibleBands
		{
			get
			{
				if ( _visibleBands == null )
				{
                    IList<TimescaleBandBase> source = this.VisibleBandsSource;
                    // Created lazily and registered so this instance receives the collection's
                    // change notifications, which clear the smallest-band cache.
                    ScheduleUtilities.ManageListenerHelper( ref _visibleBands, 
                        new ItemNotificationCollection<TimescaleBandBase>( source ), this, false ); 
				}

				return _visibleBands;
			}
		}

		#endregion // VisibleBands

		#endregion // Public Properties

		#region Internal Properties

		#region SmallestIntervalBand

		internal TimescaleBandBase SmallestIntervalBand
		{
			get
			{
				// A null cache means not computed yet or invalidated; the scan below rebuilds it.
				if ( _smallestIntervalBand == null )
				{
					TimescaleBandBase result = null;
					TimeSpan estDuration = TimeSpan.Zero;
					TimeSpan duration;

					foreach ( TimescaleBandBase band in this.VisibleBands )
					{
                        // Always estimated with the current culture, regardless of any
                        // culture-specific info used elsewhere.
                        duration = band.CalculateEstimatedDuration( TimescaleInfo.CurrentCulture );
						// Strict less-than keeps the first band found when durations tie; with no
						// visible bands the result stays null.
						if ( result == null || duration < estDuration )
						{
							estDuration = duration;
							result = band;
						}
					}

					_smallestIntervalBand = result == null ? null : new WeakReference( result );
				}

				return _smallestIntervalBand == null
					? null
						: CoreUtilities.GetWeakReferenceTargetSafe( _smallestIntervalBand ) as TimescaleBandBase;
			}
		}

		#endregion // SmallestIntervalBand

		#region VisibleBandsSource

        /// <summary>
        /// Gets the collection of <see cref="TimescaleBandBase"/> instances to use for the <see cref="VisibleBands"/>.
        /// </summary>
		protected abstract IList<TimescaleBandBase> VisibleBandsSource { get; }

		#endregion // VisibleBandsSource

		#endregion // Internal Properties

		#endregion Properties
	}
}
