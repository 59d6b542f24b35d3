/*
 * Carries the payload of a tree item component event as a description object. Its one property,
 * Detail, holds a WebTreeItemDescription and marks itself dirty when set. Static fields give the
 * marshal-by-value flag and the alias TreeItemComponentEventArgs that pair with the metadata
 * class.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for WebTreeItemComponentEventArgs component.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeItemComponentEventArgsDescription : Description
    {
        #region Fields

        /// <summary>
        /// Holds a reference to the item description; changes made to that item later are not
        /// marked dirty on this object.
        /// </summary>
        private WebTreeItemDescription _detail;

        #endregion

        #region Properties

        // WebTreeItemComponentEventArgsDescription

        /// <summary>
        /// Gets the type of the component.
        /// </summary>
        /// <value>The type of the component.</value>
        public virtual string Type
        {
            // Matches the name used by the metadata class for its constructor and dictionary.
            get { return "WebTreeItemComponentEventArgs"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebTreeItemComponentEventArgsDescription"/> class.
        /// </summary>
        public WebTreeItemComponentEventArgsDescription()
        {
        }

        #endregion

        #region Public Methods and Properties

        [ClientName("detail")]
        public WebTreeItemDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                _detail = value;
                // Marks Detail dirty even when the value is null or the same item.
                MarkDirty("Detail");
            }
        }

        /// <summary>
        /// Paired with the "__marshalByValue" key in
        /// WebTreeItemComponentEventArgsDescriptionMetadata.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "TreeItemComponentEventArgs";

        #endregion

    }
}
