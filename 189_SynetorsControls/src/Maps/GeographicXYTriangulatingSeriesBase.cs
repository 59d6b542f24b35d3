using System.Windows;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	// This is the base class for the Mapped XY triangulating series
	// The subclass should implement the CreateSeries method which will create the actual hosted series.

	internal abstract class GeographicXYTriangulatingSeriesBase : GeographicMapSeriesHost
    {
        #region Subclass Interface
        
        /// <summary>
        /// Redeclared abstract so every concrete subclass must supply the hosted series; the base
        /// constructor calls it.
        /// </summary>
        protected abstract override Series CreateSeries();
        

        #endregion

        #region Constructor
        protected GeographicXYTriangulatingSeriesBase()
        {
        }
        #endregion
    }
}
