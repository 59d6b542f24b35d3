using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides description object with minimal knowledge of range area series runtime properties passed to a client library to 
	/// allow rapid initialization of the client-side object.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public class RangeAreaSeriesDescription : HorizontalRangeCategorySeriesDescription
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "RangeAreaSeries";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RangeAreaSeriesDescription class.
        /// </summary>
        public RangeAreaSeriesDescription()
        {

        }
    #endregion
    }
}
