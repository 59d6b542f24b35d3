/*
 * Wraps the payload of a pivot values change event as a description object. Detail holds a
 * WebValuesChangeDetailDescription, which carries the array of pivot values. Its setter marks
 * Detail dirty, and the static fields give the marshal flag and the alias ValuesChangeEventArgs.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for WebValuesChangeEventArgs component.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebValuesChangeEventArgsDescription : Description
    {
        #region Fields

        /// <summary>
        /// Holds a reference, so edits made later to the detail's Values array are not marked dirty
        /// here.
        /// </summary>
        private WebValuesChangeDetailDescription _detail;

        #endregion

        #region Properties

        // WebValuesChangeEventArgsDescription

        /// <summary>
        /// Gets the type of the component.
        /// </summary>
        /// <value>The type of the component.</value>
        public virtual string Type
        {
            // Returns the type name "WebValuesChangeEventArgs", following the same pattern as the
            // other event args descriptions.
            get { return "WebValuesChangeEventArgs"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebValuesChangeEventArgsDescription"/> class.
        /// </summary>
        public WebValuesChangeEventArgsDescription()
        {
        }

        #endregion

        #region Public Methods and Properties

        [ClientName("detail")]
        public WebValuesChangeDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                _detail = value;
                // Marks Detail dirty on every assignment, including null or the same object.
                MarkDirty("Detail");
            }
        }

        /// <summary>
        /// Paired with the alias below, as in the other event args descriptions.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ValuesChangeEventArgs";

        #endregion

    }
}
