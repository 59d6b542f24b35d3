namespace Synetors.Controls.Description
{
    using System;

    /// <summary>
    /// An object that has been described in Javascript.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GenericVirtualDataSourceDescription : BaseGenericDataSourceDescription
    {
        #region Members
        /// <summary>
        /// Holds the event reference for pageRequested as a string; starts null until set.
        /// </summary>
        private String _pageRequested;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Type of Description in Javascript.
        /// </summary>
        public override string Type { get { return "GenericVirtualDataSource"; } }


        /// <summary>
        /// Gets or sets the value of 'PageRequested' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("pageRequestedRef")]
        public String PageRequestedRef
        {
            get
            {
                // Returns the stored reference unchanged; null means no handler was set.
                return _pageRequested;
            }

            set
            {
                _pageRequested = value;
                // The key "PageRequestedRef" must match the metadata dictionary entry.
                MarkDirty("PageRequestedRef");
            }
        }
        #endregion
    }
}
