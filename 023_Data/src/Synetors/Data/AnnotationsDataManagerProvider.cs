using System;
using Synetors.Data;

namespace Synetors.Data
{
    /// <summary>
    /// Class that can be used as a resource with XamDataGrid, XamDataPresenter and XamDataCarousel to make these controls use the AnnotationsDataManager
    /// </summary>
    public class AnnotationsDataManagerProvider
        :
        Synetors.Data.DataManagerProvider
    {
        /// <summary>
        /// Method implemented to return the AnnotationsDataManager type
        /// </summary>
        public override Type ResolveDataManagerType()
        {
            // Open generic type, closed by the caller over each item type.
            return typeof(AnnotationsDataManager<>);
        }
    }
}
