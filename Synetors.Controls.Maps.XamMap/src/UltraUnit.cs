using System;
using System.Windows;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a unit of measurement.
    /// </summary>
    public class UltraUnit
    {
        #region Public Members

        /// <summary>
        /// Construction is internal, so units are only built inside this assembly, and every
        /// property is read-only after that.
        /// </summary>
        internal UltraUnit(String name, String abbreviation, double size, int[] displaySubdivisions)
        {
            this.Name = name;
            this.Abbreviation = abbreviation;
            this.Size = size;
            this.DisplaySubdivisions = displaySubdivisions;
        }

        /// <summary>
        /// Gets the unit of measure name.
        /// </summary>
        public String Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the unit of measure abbreviation.
        /// </summary>
        public String Abbreviation
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the unit of measure.
        /// </summary>
        public Double Size
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets how to subdivide the unit of measure for display.
        /// </summary>
        public int[] DisplaySubdivisions
        {
            get;
            private set;
        }

        #endregion Public Members
    }
}
