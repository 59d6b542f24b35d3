using Synetors.Collections;
using Synetors.Controls.Schedules.Primitives;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

using System.Runtime;

namespace Synetors.Controls.Schedules
{
	#region Timescale

	/// <summary>
	/// 	Provides information for showing a layered timescale based on <see cref="TimescaleUnit">bands</see> and associated  <see cref="TimescaleBand.UnitCount">unit counts</see>.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	///  The <see cref="Timescale"/> consists of a collection of <see cref="TimescaleBand"/> instances. Each <see cref="TimescaleBand"/> contains information about what <see cref="TimescaleBand.Unit">unit of time</see> should  be represented along with a <see cref="TimescaleBand.UnitCount">count</see> of units. The rendering of a  <see cref="TimescaleBand"/> is aligned with the units preceding it. In this way, the <see cref="TimescaleBand"/> begins to define a stacked and  layered <see cref="Timescale"/>.The <see cref="TimescaleBand"/> will define the last  timescale (most granular).
	/// </para>
	/// <para class="body">
	/// The logic by which the <see cref="Timescale"/> determines what <see cref="TimescaleBand">timescales</see> it can show is based on the weights assigned to the following:
	/// <ol>
	/// <li>The last <see cref="TimescaleBand"/> always takes precedence.</li>
	/// <li>Ability to draw every time unit measurement (assuming ample space).</li>
	/// <li>Enforcing the <see cref="Timescale.Scale"/> properties.</li>
	/// </ol>
	/// </para>
	/// <para class="body">
	/// The concept of drawing every  time unit measurement is to prevent a situation in which a timescale shows a  week, but maybe not every day due to space constraints. According to the  logic followed by the timeline, it would opt to show weeks (everything  accounted). Although it takes top priority, it should be noted that there 
	/// are possible situations when space constraints  can lead to a gradual omission of timescales.
	/// </para>
	/// <para class="note">
	/// <b>Note:</b> In cases where it is not possible to fit in the bands based  on the resulting timescale units, the bands with the smallest timescale unit will be  removed first. <see cref="Scale"/> is adjusted as needed.
	/// </para>
	/// </remarks>
	/// <example>
	/// <para class="body">
	/// This example illustrates the use of three tiers of timescales. With  regard to the weights, the <see cref="TimescaleBand"/> involving quarters will be dropped  gradually due to constraints invoked by the timescale for months, weeks,  and days.
	/// </para>
	/// <code language="xaml">
	///&lt;igSchedules:XamGanttView Name="XamGanttView1"&gt;
	///    &lt;igSchedules:XamGanttView.TimescaleBottom&gt;
	///	&lt;igSchedules:Timescale&gt;
	///          &lt;igSchedules:Timescale.Bands&gt;
	///		 &lt;igSchedules:TimescaleBand Unit="Quarters" VisibilityResolution="Default" UnitCount="1"/&gt;
	///		 &lt;igSchedules:TimescaleBand Unit="Months" VisibilityResolution="Default" UnitCount="1"/&gt;
	///		 &lt;igSchedules:TimescaleBand VisibilityResolution="Default" Unit="Weeks"/&gt;
	///		 &lt;igSchedules:TimescaleBand Unit="Days"/&gt;
	///          &lt;/igSchedules:Timescale.Bands&gt;
	///        &lt;/igSchedules:Timescale&gt;
	///    &lt;/igSchedules:XamGanttView.TimescaleBottom&gt;
	///&lt;/igSchedules:XamGanttView&gt;
 	/// </code>
	/// </example>
	/// <seealso cref="TimescaleBase"/>
	/// <seealso cref="Timescale"/>
	/// <seealso cref="TimescaleBand"/>
	/// <seealso cref="TimescaleUnit"/>
	/// <seealso cref="TimescaleUnitFormatter"/>
	[System.Windows.Markup.ContentProperty( "Bands" )]
	public class Timescale : TimescaleBase, System.ComponentModel.ISupportInitialize
	{
		#region Private Members

        private ObservableCollectionExtended<TimescaleBand> _bands;
        private bool _isInitializing;
        private ObservableCollectionExtended<TimescaleBandBase> _visibleBandsSource;
        private DeferredOperation _deferredOperation;
        private PropertyChangeListener<Timescale> _bandsListener;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="Timescale"/>
		/// </summary>
		public Timescale()
		{
            // Band changes are routed through the listener below, and BeginInit/EndInit batch
            // updates on this collection.
            _bands = new ObservableCollectionExtended<TimescaleBand>( false, true );
            _visibleBandsSource = new ObservableCollectionExtended<TimescaleBandBase>( false, true );
            // Visible-band rebuilds are deferred, so several band changes in a row cause one
            // rebuild.
            _deferredOperation = new DeferredOperation( this.ResetVisibleBands );

            _bandsListener = new PropertyChangeListener<Timescale>( this, OnBandsPropertyChanged, false );
            _bands.PropChangeListeners.Add( _bandsListener, false );
        }

		#endregion //Constructor

        #region Properties

        #region Public Properties

        #region VisibleBandsSource

        /// <summary>
        /// Gets the collection of <see cref="TimescaleBandBase"/> instances to use for the <see cref="VisibleBands"/>.
        /// </summary>
		protected override System.Collections.Generic.IList<TimescaleBandBase> VisibleBandsSource
        {
			get { return _visibleBandsSource; }
        }

        #endregion // VisibleBandsSource

        #region Bands

		/// <summary>
		/// 	Returns a collection of all bands that this instance contains and is governing. Read-only.
		/// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TimescaleBand> Bands
		{
			get
			{
                return _bands;
			}
		}

        #endregion // Bands

        #endregion // Public Properties

        #endregion Properties

        #region Methods

        #region Static Methods

		#region OnBandsPropertyChanged

        private static void OnBandsPropertyChanged( Timescale owner, object dataItem, string propertyName, object extraInfo )
		{
			owner.OnBandsPropertyChanged( dataItem, propertyName, extraInfo );
		}




        #endregion // OnBandsPropertyChanged

        #endregion // Static Methods

        #region Member Methods

        private void OnBandsPropertyChanged( object dataItem, string propertyName, object extraInfo )
        {
            if ( dataItem is TimescaleBandBase )
            {
                switch ( propertyName )
                {
                    case TimescalePropertyNames.IntervalsVersion:
                    case TimescalePropertyNames.IsVisible:
                        // Unit or visibility changes can change both membership and duration
                        // order, so the visible list is rebuilt later.
                        _deferredOperation.StartAsyncOperation();
                        break;
                }
            }
            else if ( dataItem == _bands && extraInfo is NotifyCollectionChangedEventArgs )
            {
                // Only real collection changes of Bands (with collection-changed args) schedule a
                // rebuild; other notifications from the collection do not.
                _deferredOperation.StartAsyncOperation();
            }

            // Every band-related change is forwarded as BandsVersion, whether or not a rebuild was
            // scheduled.
            this.NotifyListeners( this, PropertyNames.BandsVersion, extraInfo );
        }

        private void ResetVisibleBands()
        {
            // Only visible bands are included; hidden bands keep their place in Bands but are left
            // out here.
            TimescaleBand[] source = _bands.Where( b => b.IsVisible ).ToArray();

            // A single band or none needs no sort. The merge sort with the duration comparer puts
            // the longest interval first.
            if ( 1 < source.Length )
                CoreUtilities.SortMergeGeneric( source, new TimescaleBandBase.IntervalDurationComparer( TimescaleInfo.CurrentCulture ) );

            // Replaces the contents in one step rather than item by item.
            _visibleBandsSource.ReInitialize( source );
        }

        /// <summary>
		/// Converts the <paramref name="xml"/> to a <see cref="Timescale"/> instance using data based on the <see cref="XamGanttView"/> version and storage schema.
		/// </summary>
		/// <param name="xml">The XML data to use to create a <see cref="Timescale" />.</param>
		/// <returns>An initialized <see cref="Timescale"/>.</returns>
		/// <seealso cref="XamGanttView.ToXml"/>
		public static Timescale FromXml( string xml )
		{
			// Reads with the same storage info and version that ToXml writes with, so the two
			// round-trip.
			return ProjectUtilities.PropValFromString<Timescale>( Schedules.ProjectView.StorageProps.Info.Instance, Schedules.StorageVersion.Evolved, xml );
		}

		/// <summary>
		/// Converts the  <see cref="Timescale"/> to XML.
		/// </summary>
		/// <param name="timescale">The timescale for which to generate XML.</param>
		/// <returns>An XML string which can be used to recreate the view settings of the <see cref="Timescale"/>.</returns>
		public static string ToXml( Timescale timescale )
		{
			return ProjectUtilities.PropValToXml<Timescale>( Schedules.ProjectView.StorageProps.Info.Instance, Schedules.StorageVersion.Evolved, timescale );
		}

		#region ISupportInitialize Members

        void System.ComponentModel.ISupportInitialize.BeginInit()
		{
            _isInitializing = true;
            // Batches band changes made during initialization until EndInit, which ends the batch.
            _bands.BeginUpdate();
		}

        void System.ComponentModel.ISupportInitialize.EndInit()
		{
            _isInitializing = false;
            _bands.EndUpdate();
		}

		#endregion //ISupportInitialize Members

        #region SerializationInfo
		internal class SerializationInfo : ObjectSerializationInfo
		{
			private const string BANDS = "Bands";

			/// <summary>
			/// Reflection handles the plain properties; Bands is added by hand because it is a
			/// get-only collection.
			/// </summary>
			private ReflectionSerializationInfo _info = new ReflectionSerializationInfo( typeof( Timescale ), null, false );

			protected override IEnumerable<PropertySerializationInfo> GetSerializedProperties()
			{
                var list = this._info.SerializedProperties.ToList();

                // Marks Bands as get-only so deserialization fills the existing collection instead
                // of assigning a new one.
                PropertySerializationInfo info = new PropertySerializationInfo( typeof( TimescaleBand ), BANDS ) { IsGetOnlyCollectionProperty = true };
                list.Add( info );

				return list;
			}

			public override Dictionary<string, object> Serialize( object obj )
			{
				var values = this._info.Serialize( obj );
				var ts = (Timescale)obj;

				// An empty Bands collection is left out of the output entirely.
				if ( ts.Bands.Count > 0 )
					values[BANDS] = ts.Bands;

				return values;
			}

			public override object Deserialize( Dictionary<string, object> values )
			{
				object bands;
				// Bands is removed before reflection deserialization, which is not set up to
				// assign the get-only collection; the bands are added afterwards.
				if ( values.TryGetValue( BANDS, out bands ) )
					values.Remove( BANDS );

                var ts = (Timescale)this._info.Deserialize( values );

				if ( null != bands )
				{
					// Items are added in stored order; each addition raises collection changes
					// that schedule a visible-band rebuild.
					foreach ( TimescaleBand band in (IEnumerable)bands )
					{
						ts.Bands.Add( band );
					}
				}

				return ts;
			}

			internal static ObjectSerializer GetSerializer()
			{
				var serializer = new ObjectSerializer( new AttributeValueParser() );

				serializer.RegisterInfo( typeof( Timescale ), new SerializationInfo() );
				// Bands are stored by reflection, so only their public serializable properties
				// round-trip.
				serializer.RegisterReflectionSerializationInfo( typeof( TimescaleBand ) );

				return serializer;
			}
		}
		#endregion //SerializationInfo
		#endregion // Member Methods


        #endregion // Methods
	}

    #endregion // Timescale
}
