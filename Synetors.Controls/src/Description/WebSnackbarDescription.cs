/*
 * Describes a snackbar on top of the alert-like base with two properties, an action button text
 * and an action event reference. Each setter stores the value and then calls MarkDirty with the
 * property's name.
 */
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines a descriptive object for 'WebSnackbar'.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSnackbarDescription : WebBaseAlertLikeDescription
    {
        private string _actionText;
        private string _action;

        public override string Type => "WebSnackbar";
    
        public WebSnackbarDescription()
        {
        }

        [ClientName("actionText")]
        public string ActionText
        {
            get
            {
                return this._actionText;
            }
            set
            {
                this._actionText = value;
                MarkDirty(nameof(ActionText));
            }
        }

        /// <summary>
        /// Fired when the `Snackbar`'s action button is clicked.
        /// </summary>

        [NativeProperty]
        [ClientName("actionRef")]
        public string ActionRef
        {
            get
            {
                // The backing field is _action, while the metadata describes this property as an
                // EventRef whose arguments are VoidEventArgs.
                return this._action;
            }
            set
            {
                this._action = value;
                MarkDirty(nameof(ActionRef));
            }
        }
    }
}
