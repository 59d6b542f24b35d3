namespace Synetors.Controls.Description
{
    using System;

    /// <summary>
    /// An object that has been described in Javascript.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class GenericInternalVirtualDataSourceDescription : VirtualDataSourceDescription
    {
        #region Members
        /// <summary>
        /// The two flags default to false until set, and are only marked dirty once a setter runs.
        /// </summary>
        private bool _isAggregationSupported;
        private bool _isClone;
        /// <summary>
        /// Holds an event reference string, not a delegate; the property is marked NativeProperty.
        /// </summary>
        private String _pageRequested;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Type of Description in Javascript.
        /// </summary>
        public override string Type { get { return "GenericInternalVirtualDataSource"; } }


        /// <summary>
        /// Gets or sets the value of 'IsAggregationSupported' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("isAggregationSupported")]
        public bool IsAggregationSupported
        {
            // Reads only the stored flag; nothing here checks whether aggregation is really
            // available.
            get
            {
                return _isAggregationSupported;
            }

            set
            {
                _isAggregationSupported = value;
                // The dirty key must stay "IsAggregationSupported" to match the metadata entry.
                MarkDirty("IsAggregationSupported");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'IsClone' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("isClone")]
        public bool IsClone
        {
            get
            {
                return _isClone;
            }

            set
            {
                _isClone = value;
                // Setting the same value again still marks "IsClone" dirty.
                MarkDirty("IsClone");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'PageRequested' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.NativeProperty]
        [System.Runtime.CompilerServices.ClientName("pageRequestedRef")]
        public String PageRequestedRef
        {
            get
            {
                return _pageRequested;
            }

            set
            {
                _pageRequested = value;
                // The dirty key uses the Ref-suffixed property name, which the metadata also uses,
                // not the 'PageRequested' field name.
                MarkDirty("PageRequestedRef");
            }
        }
        #endregion
    }
}
