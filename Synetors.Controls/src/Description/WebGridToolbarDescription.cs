/*
 * Describes WebGridToolbar: a progress flag, a reference to a grid directive and an array of
 * toolbar content items. Each setter stores the value as given and passes the C# property name to
 * MarkDirty.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridToolbarDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type
        {
            get
            {
                return "WebGridToolbar";
            }
        }

        public WebGridToolbarDescription()
        {
        }

        /// <summary>
        /// Defaults to false until it is set.
        /// </summary>
        bool _showProgress;

        [ClientName("showProgress")]
        public bool ShowProgress
        {
            get
            {
                return _showProgress;
            }
            set
            {
                this._showProgress = value;
                this.MarkDirty("ShowProgress");
            }
        }

        /// <summary>
        /// Holds a reference to the directive description; assigning the same object again still
        /// marks Grid dirty.
        /// </summary>
        [ManuallyReleased()]
        WebGridBaseDirectiveDescription _grid;

        [ClientName("grid")]
        public WebGridBaseDirectiveDescription Grid
        {
            get
            {
                return _grid;
            }
            set
            {
                this._grid = value;
                this.MarkDirty("Grid");
            }
        }

        /// <summary>
        /// Replacing the array marks Tools dirty; editing an element in place does not, since no
        /// setter runs.
        /// </summary>
        WebGridToolbarContentDescription[] _tools;

        [ClientName("tools")]
        public WebGridToolbarContentDescription[] Tools
        {
            get
            {
                return _tools;
            }
            set
            {
                this._tools = value;
                this.MarkDirty("Tools");
            }
        }
    }
}
