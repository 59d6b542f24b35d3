namespace Synetors.Controls.Description
{
    using System;

    /// <summary>
    /// An object that has been described in Javascript.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class FunnelSliceEventArgsDescription : Description
    {
        #region Members
        /// <summary>
        /// Every setter below stores the value and then calls MarkDirty with the property's own
        /// name, which is also its metadata key.
        /// </summary>
        private int _index;
        private RectDescription _bounds;
        private String _itemRef;
        private PointDescription _position;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Type of Description in Javascript.
        /// </summary>
        public virtual string Type { get { return "FunnelSliceEventArgs"; } }

        /// <summary>
        /// Gets or sets the value of 'Index' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("index")]
        public int Index
        {
            // Plain read of the stored value; the getter never marks the property dirty.
            get
            {
                return _index;
            }

            set
            {
                _index = value;
                // The string passed to MarkDirty must equal the metadata key "Index", not the
                // client name "index".
                MarkDirty("Index");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'Bounds' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("bounds")]
        public RectDescription Bounds
        {
            get
            {
                return _bounds;
            }

            set
            {
                _bounds = value;
                // Assigning null still marks "Bounds" dirty, so a cleared value is tracked like
                // any other change.
                MarkDirty("Bounds");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'Item' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("itemRef")]
        public String ItemRef
        {
            get
            {
                return _itemRef;
            }

            set
            {
                _itemRef = value;
                // The key is "ItemRef" even though the doc text calls the value 'Item'; the
                // metadata entry maps it per platform.
                MarkDirty("ItemRef");
            }
        }

        /// <summary>
        /// Gets or sets the value of 'Position' in Javascript.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("position")]
        public PointDescription Position
        {
            get
            {
                return _position;
            }

            set
            {
                _position = value;
                // Marked dirty on every assignment, even when the new point equals the old one.
                MarkDirty("Position");
            }
        }
        #endregion
    }
}
