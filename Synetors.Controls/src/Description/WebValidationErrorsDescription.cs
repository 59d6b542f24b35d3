using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description for validation errors.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebValidationErrorsDescription : Description
    {
        #region Properties

        // WebValidationErrorsDescription
        /// <summary>
        /// Gets the type of description.
        /// </summary>
        /// <value>The type.</value>
        public virtual string Type
        {
            // This type has no properties of its own. Only its Type key and its metadata flags are
            // registered.
            get { return "WebValidationErrors"; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the  <see cref="WebValidationErrorsDescription"/> class.
        /// </summary>
        public WebValidationErrorsDescription()
        {
        }

        #endregion
    }
}
