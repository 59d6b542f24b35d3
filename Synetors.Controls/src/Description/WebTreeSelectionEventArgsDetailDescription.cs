/*
 * Holds the detail of a tree selection event as a description object. Its single property,
 * NewSelection, is an array of WebTreeItemDescription that is marked dirty whenever it is
 * assigned. Static fields give the marshal flag and the alias TreeSelectionEventArgsDetail that
 * sit beside the metadata class.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for WebTreeSelectionEventArgsDetail component.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeSelectionEventArgsDetailDescription : Description
    {
        #region Fields

        /// <summary>
        /// Stores the array reference as given; null and empty arrays are both accepted.
        /// </summary>
        private WebTreeItemDescription[] _newSelection;

        #endregion

        #region Properties

        // WebTreeSelectionEventArgsDetailDescription

        /// <summary>
        /// Gets the type of the component.
        /// </summary>
        /// <value>The type of the component.</value>
        public virtual string Type
        {
            get { return "WebTreeSelectionEventArgsDetail"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebTreeSelectionEventArgsDetailDescription"/> class.
        /// </summary>
        public WebTreeSelectionEventArgsDetailDescription()
        {
        }

        #endregion

        #region Public Methods and Properties

        /// <summary>
        /// Replacing elements inside the array goes through no setter, so only assigning a new
        /// array marks NewSelection dirty.
        /// </summary>
        [ClientName("newSelection")]
        public WebTreeItemDescription[] NewSelection
        {
            get
            {
                return _newSelection;
            }
            set
            {
                _newSelection = value;
                // The name passed must equal the "NewSelection" key in the detail metadata.
                MarkDirty("NewSelection");
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        /// <summary>
        /// The alias equals the __qualifiedNameTS value in the detail metadata.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "TreeSelectionEventArgsDetail";

        #endregion

    }
}
