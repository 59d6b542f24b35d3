using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for the detail of a change of pivot values.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebValuesChangeDetailDescription : Description
    {
        #region Fields

        /// <summary>
        /// This holds the same array shape as WebValuesChangeDescription, but it is registered
        /// under a separate key with different metadata flags.
        /// </summary>
        private WebPivotValueDescription[] _values;

        #endregion

        #region Properties

        // WebValuesChangeDetailDescription
        /// <summary>
        /// Gets the type of description.
        /// </summary>
        /// <value>The type.</value>
        public virtual string Type
        {
            get { return "WebValuesChangeDetail"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebValuesChangeDetailDescription"/> class.
        /// </summary>
        public WebValuesChangeDetailDescription()
        {
        }

        #endregion

        #region Public Methods and Properties

        [ClientName("values")]
        public WebPivotValueDescription[] Values
        {
            get
            {
                return _values;
            }
            set
            {
                _values = value;
                MarkDirty("Values");
            }
        }

        /// <summary>
        /// These fields are never read in the shown code. They are the counterparts of the
        /// __marshalByValue flag and the ValuesChangeDetail alias.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ValuesChangeDetail";

        #endregion

    }
}
