namespace Synetors.Data
{
    using System;
    using System.Windows;
    using System.ComponentModel.DataAnnotations;
    

    /// <summary>
    /// A DataManagerProvider that supplies the AnnotationsDataManager type.
    /// </summary>
    public class AnnotationsDataManagerProvider : DataManagerProvider
    {

        /// <summary>
        /// Resolves to the type of <see cref="AnnotationsDataManager{T}"/> to instantiate for this provider.
        /// </summary>
        /// <returns>The type of AnnotationsDataManager{T} to instantiate.</returns>
        public override Type ResolveDataManagerType()
        {
            // The open generic definition is returned, so the host must close it over the model
            // type before creating an instance.
            return typeof(AnnotationsDataManager<>);
        }
    }
}
