/*
 * Describes the drag action that floats a pane: an action type, a location point and a width and
 * height. It extends the pane drag action description and overrides Type with its own key. Each
 * setter stores the value and calls MarkDirty with the property name, the same name used as a key
 * in WebFloatPaneActionDescriptionMetadata.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    using System.Diagnostics.CodeAnalysis;

    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class WebFloatPaneActionDescription : WebPaneDragActionDescription
    {
		#region Instance Fields
        
        private string _actionType;
		
		/// <summary>
		/// The location is held by reference; the width and height default to 0 until set.
		/// </summary>
		private WebDockManagerPointDescription _location;

		private double _width;

		private double _height;



		#endregion Instance Fields



        #region Constructors


        public WebFloatPaneActionDescription()
        {

        }

		#endregion Constructors

		/// <summary>
		/// Overrides the pane drag action key so this class is built and registered under its own
		/// name.
		/// </summary>
		public override string Type
        {
            get { return "WebFloatPaneAction"; }
        }







 


        #region ActionType






        /// <summary>
        /// A free-form string here. The metadata lists the names FloatPane, MoveFloatingPane,
        /// DockPane and MoveTab for it, but the setter does not check values against them.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"actionType")]
        public string ActionType
        {
            get 
            {
                return this._actionType;
            }
            set 
            { 
                this._actionType = value;
                this.MarkDirty("ActionType");
            }
        }


        #endregion ActionType

 


        #region Location






        /// <summary>
        /// Holds the point description by reference; edits made inside that object do not mark
        /// Location dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"location")]
        public WebDockManagerPointDescription Location
        {
            get 
            {
                return this._location;
            }
            set 
            { 
                this._location = value;
                this.MarkDirty("Location");
            }
        }


        #endregion Location

 


        #region Width






        /// <summary>
        /// Any double is stored, including negatives or NaN; no range check is made before marking
        /// dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"width")]
        public double Width
        {
            get 
            {
                return this._width;
            }
            set 
            { 
                this._width = value;
                this.MarkDirty("Width");
            }
        }


        #endregion Width

 


        #region Height






        [System.Runtime.CompilerServices.ClientName(@"height")]
        public double Height
        {
            get 
            {
                return this._height;
            }
            set 
            { 
                this._height = value;
                this.MarkDirty("Height");
            }
        }


        #endregion Height



 
		#region Class Fields


		/// <summary>
		/// The alias FloatPaneAction matches the __qualifiedNameTS value set in the metadata.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]private static string __marshalByValueAlias = "FloatPaneAction";

		#endregion Class Fields




    }
}
