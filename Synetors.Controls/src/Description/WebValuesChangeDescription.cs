using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for a change of pivot values.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebValuesChangeDescription : Description
    {
        #region Fields

        /// <summary>
        /// The metadata registers Values as an array of WebPivotValueDescription with the client
        /// alias PivotValue.
        /// </summary>
        private WebPivotValueDescription[] _values;

        #endregion

        #region Properties

        // WebValuesChangeDescription
        /// <summary>
        /// Gets the type of description.
        /// </summary>
        /// <value>The type.</value>
        public virtual string Type
        {
            // This has to match the registration key in WebValuesChangeDescriptionMetadata.
            get { return "WebValuesChange"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebValuesChangeDescription"/> class.
        /// </summary>
        public WebValuesChangeDescription()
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
        #endregion
    }
}
