/*
 * Defines the fixed set of named element layers for the schedule timescale. Each layer is one
 * shared ElementLayerInfo built from its string id and from arrays holding other layers' ids.
 * Every id in those arrays is one of the constants declared here, so renaming or removing a
 * constant changes each layer that refers to it. The layers are created once, when the class is
 * first used, and each property returns that same instance to every caller.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Schedules.Primitives
{
    internal static class PredefinedTimescaleLayers
    {
        #region Constants

        public const string BackgroundId = "Background";
        public const string BarsId = "Bars";
        public const string DragLayerId = "DragLayer";
        public const string NonWorkingTimeId = "NonWorkingTime";
        public const string SpecialLinesId = "SpecialLines";
        public const string SpecialRangesId = "SpecialRanges";
        public const string TimescaleIntervalLinesId = "TimescaleIntervalLines";

        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// In the third argument the layers form a chain: Background lists nothing and
        /// NonWorkingTime lists Background. SpecialRanges adds NonWorkingTime,
        /// TimescaleIntervalLines adds SpecialRanges, Bars lists all four, SpecialLines lists Bars
        /// and DragLayer lists SpecialLines.
        /// </summary>
        private static ElementLayerInfo _background =
            new ElementLayerInfo(BackgroundId, null, null);

        /// <summary>
        /// These initializers read only compile-time constant strings and never each other, so
        /// their order of declaration does not affect the values built.
        /// </summary>
        private static ElementLayerInfo _nonWorkingTime =
            new ElementLayerInfo(NonWorkingTimeId, new[] { SpecialRangesId }, new[] { BackgroundId });

        private static ElementLayerInfo _specialRanges =
            new ElementLayerInfo(SpecialRangesId, null, new[] { BackgroundId, NonWorkingTimeId });

        private static ElementLayerInfo _timescaleIntervalLines =
            new ElementLayerInfo(TimescaleIntervalLinesId, null, new[] { SpecialRangesId, BackgroundId, NonWorkingTimeId });

        /// <summary>
        /// Bars is the only layer built with five arguments: a fourth array naming three other
        /// layers and a null last argument.
        /// </summary>
        private static ElementLayerInfo _bars =
            new ElementLayerInfo(BarsId,
            new[] { SpecialLinesId, DragLayerId },
            new[] { TimescaleIntervalLinesId, SpecialRangesId, NonWorkingTimeId, BackgroundId }, new string[] { SpecialRangesId, TimescaleIntervalLinesId, SpecialLinesId }, null);

        private static ElementLayerInfo _specialLines =
            new ElementLayerInfo(SpecialLinesId, new[] { DragLayerId }, new[] { BarsId });

        private static ElementLayerInfo _dragLayer =
            new ElementLayerInfo(DragLayerId, null, new[] { SpecialLinesId });

        #endregion //Member Variables

        #region Properties

        #region Background

        public static ElementLayerInfo Background
        {
            get { return _background; }
        }

        #endregion //Background	

        #region Bars

        public static ElementLayerInfo Bars
        {
            get { return _bars; }
        }

        #endregion //Bars	

        #region DragLayer

        public static ElementLayerInfo DragLayer
        {
            get { return _dragLayer; }
        }

        #endregion //DragLayer	

        #region NonWorkingTime

        public static ElementLayerInfo NonWorkingTime
        {
            get { return _nonWorkingTime; }
        }

        #endregion //NonWorkingTime	

        #region SpecialRanges

        public static ElementLayerInfo SpecialRanges
        {
            get { return _specialRanges; }
        }

        #endregion //SpecialRanges	

        #region SpecialLines

        public static ElementLayerInfo SpecialLines
        {
            get { return _specialLines; }
        }

        #endregion //SpecialLines	

        #region TimescaleIntervalLines

        public static ElementLayerInfo TimescaleIntervalLines
        {
            get { return _timescaleIntervalLines; }
        }

        #endregion //TimescaleIntervalLines	

        #endregion //Properties
    }
}
