/*
 * Wraps the payload of a tree selection event as a description object. Detail holds a
 * WebTreeSelectionEventArgsDetailDescription, which in turn holds the newly selected tree items.
 * The setter marks Detail dirty, and the static fields give the marshal flag and the alias
 * TreeSelectionEventArgs used alongside the metadata class.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for WebTreeSelectionEventArgs component.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebTreeSelectionEventArgsDescription : Description
    {
        #region Fields

        /// <summary>
        /// Holds a reference, so changes made later inside the detail object are not marked dirty
        /// on this one.
        /// </summary>
        private WebTreeSelectionEventArgsDetailDescription _detail;

        #endregion

        #region Properties

        // WebTreeSelectionEventArgsDescription

        /// <summary>
        /// Gets the type of the component.
        /// </summary>
        /// <value>The type of the component.</value>
        public virtual string Type
        {
            // Matches the name the metadata class registers for this type.
            get { return "WebTreeSelectionEventArgs"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebTreeSelectionEventArgsDescription"/> class.
        /// </summary>
        public WebTreeSelectionEventArgsDescription()
        {
        }

        #endregion

        #region Public Methods and Properties

        [ClientName("detail")]
        public WebTreeSelectionEventArgsDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                _detail = value;
                // The name "Detail" must equal the metadata key; it is marked on every assignment,
                // null included.
                MarkDirty("Detail");
            }
        }

        /// <summary>
        /// Paired with the "__marshalByValue" entry in the selection event args metadata.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "TreeSelectionEventArgs";

        #endregion

    }
}
