/*
 * Holds the settable state of one grid animation phase: seven values, six durations and delays in
 * milliseconds, one boolean and one easing type name. Each property setter stores the value and
 * then reports the change through MarkDirty, passing the same string that the metadata map uses as
 * this property's key. The metadata counterpart registers a factory that creates this class with
 * its default constructor. Properties that are never set keep their defaults of 0, false or null.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for initialization, this class is suitable for describing how to create object with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class GridAnimationPhaseSettingsDescription 
        : Description
    {
        #region Members
        /// <summary>
        /// Set only through DurationMilliseconds. It is 0 until the setter is called.
        /// </summary>
        private Int32 _durationMilliseconds;
        private Int32 _holdInitialMilliseconds;
        private Int32 _perItemDelayMilliseconds;
        private Int32 _subItemDurationMilliseconds;
        /// <summary>
        /// Kept separately from _subItemDurationMilliseconds; no code here ties the two together.
        /// </summary>
        private Int32 _desiredSubItemDurationMilliseconds;
        /// <summary>
        /// Defaults to false when the property is never assigned.
        /// </summary>
        private Boolean _shouldItemsFinishSimultaneously;
        /// <summary>
        /// Holds the easing type as a string. The metadata map lists "Linear", "CubicInOut",
        /// "ExponentialInOut" and "CircleInOut" as its names.
        /// </summary>
        private String _easingFunctionType;
        #endregion //Members
            
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public virtual String Type
		{ get { return "GridAnimationPhaseSettings"; } }

        #region Properties
        #region DurationMilliseconds
        /// <summary>
        /// Gets/sets the DurationMilliseconds
        /// </summary>
        [ClientName("durationMilliseconds")]
        public Int32 DurationMilliseconds
        {
            get
            {
                return this._durationMilliseconds;
            }
            // No range check is made, so zero, negative values and Int32.MaxValue are all stored
            // as given.
            set
            {
                this._durationMilliseconds = value;
                // MarkDirty is called on every assignment, even when the new value equals the
                // stored one.
                this.MarkDirty("DurationMilliseconds");
            }
        }
        #endregion // DurationMilliseconds
        #region HoldInitialMilliseconds
        /// <summary>
        /// Gets/sets the HoldInitialMilliseconds
        /// </summary>
        [ClientName("holdInitialMilliseconds")]
        public Int32 HoldInitialMilliseconds
        {
            get
            {
                return this._holdInitialMilliseconds;
            }
            // Like the other setters, this one first stores the value and then marks the property
            // dirty under the key "HoldInitialMilliseconds".
            set
            {
                this._holdInitialMilliseconds = value;
                this.MarkDirty("HoldInitialMilliseconds");
            }
        }
        #endregion // HoldInitialMilliseconds
        #region PerItemDelayMilliseconds
        /// <summary>
        /// Gets/sets the PerItemDelayMilliseconds
        /// </summary>
        [ClientName("perItemDelayMilliseconds")]
        public Int32 PerItemDelayMilliseconds
        {
            get
            {
                return this._perItemDelayMilliseconds;
            }
            set
            {
                this._perItemDelayMilliseconds = value;
                this.MarkDirty("PerItemDelayMilliseconds");
            }
        }
        #endregion // PerItemDelayMilliseconds
        #region SubItemDurationMilliseconds
        /// <summary>
        /// Gets/sets the SubItemDurationMilliseconds
        /// </summary>
        [ClientName("subItemDurationMilliseconds")]
        public Int32 SubItemDurationMilliseconds
        {
            get
            {
                return this._subItemDurationMilliseconds;
            }
            set
            {
                this._subItemDurationMilliseconds = value;
                this.MarkDirty("SubItemDurationMilliseconds");
            }
        }
        #endregion // SubItemDurationMilliseconds
        #region DesiredSubItemDurationMilliseconds
        /// <summary>
        /// Gets/sets the DesiredSubItemDurationMilliseconds
        /// </summary>
        [ClientName("desiredSubItemDurationMilliseconds")]
        public Int32 DesiredSubItemDurationMilliseconds
        {
            get
            {
                return this._desiredSubItemDurationMilliseconds;
            }
            set
            {
                this._desiredSubItemDurationMilliseconds = value;
                this.MarkDirty("DesiredSubItemDurationMilliseconds");
            }
        }
        #endregion // DesiredSubItemDurationMilliseconds
        #region ShouldItemsFinishSimultaneously
        /// <summary>
        /// Gets/sets the ShouldItemsFinishSimultaneously
        /// </summary>
        [ClientName("shouldItemsFinishSimultaneously")]
        public Boolean ShouldItemsFinishSimultaneously
        {
            get
            {
                return this._shouldItemsFinishSimultaneously;
            }
            set
            {
                this._shouldItemsFinishSimultaneously = value;
                this.MarkDirty("ShouldItemsFinishSimultaneously");
            }
        }
        #endregion // ShouldItemsFinishSimultaneously
        #region EasingFunctionType
        /// <summary>
        /// Gets/sets the EasingFunctionType
        /// </summary>
        [ClientName("easingFunctionType")]
        public String EasingFunctionType
        {
            get
            {
                return this._easingFunctionType;
            }
            set
            {
                // The string is stored as given, including null or a name that is not in the
                // metadata's name list.
                this._easingFunctionType = value;
                // The key passed here matches the "EasingFunctionType" entry in the metadata map.
                this.MarkDirty("EasingFunctionType");
            }
        }
        #endregion // EasingFunctionType
		#endregion //Properties
    }
}
