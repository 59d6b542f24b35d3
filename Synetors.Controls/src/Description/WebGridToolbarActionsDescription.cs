/*
 * Describes WebGridToolbarActions, a WebGridToolbarContentDescription that holds an array of
 * toolbar actions.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridToolbarActionsDescription : Synetors.Controls.Description.WebGridToolbarContentDescription
    {
        /// <summary>
        /// Overrides the base type name, so instances report WebGridToolbarActions rather than
        /// WebGridToolbarContent.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebGridToolbarActions";
            }
        }

        public WebGridToolbarActionsDescription()
        {
        }

        /// <summary>
        /// The setter keeps the array reference; changing the elements of that same array does not
        /// call MarkDirty.
        /// </summary>
        WebGridToolbarBaseActionDescription[] _actions;

        [ClientName("actions")]
        public WebGridToolbarBaseActionDescription[] Actions
        {
            get
            {
                return _actions;
            }
            set
            {
                this._actions = value;
                this.MarkDirty("Actions");
            }
        }
    }
}
