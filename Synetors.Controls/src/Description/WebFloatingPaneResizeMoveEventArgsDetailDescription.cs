/*
 * Extends the resize detail with the pane's size and position before and after a resize or move.
 * Each pair holds the old and new value side by side; for example, a pane widened from 300 to 420
 * carries OldWidth 300 and NewWidth 420. Setters store the value and call MarkDirty with the
 * property name. That name matches the key in
 * WebFloatingPaneResizeMoveEventArgsDetailDescriptionMetadata.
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
    public class WebFloatingPaneResizeMoveEventArgsDetailDescription : WebFloatingPaneResizeEventArgsDetailDescription
    {
		#region Instance Fields
        
        /// <summary>
        /// The doubles default to 0 and the locations to null until set. Nothing ties an old value
        /// to its new one, so each must be assigned on its own.
        /// </summary>
        private double _oldWidth;

        private double _newWidth;

        private double _oldHeight;

        private double _newHeight;
        
        private WebDockManagerPointDescription _oldLocation;

        private WebDockManagerPointDescription _newLocation;



		#endregion Instance Fields



        #region Constructors


        public WebFloatingPaneResizeMoveEventArgsDetailDescription()
        {

        }

		#endregion Constructors

		/// <summary>
		/// Overrides the resize detail key so this class is built and registered under its own
		/// name.
		/// </summary>
		public override string Type
        {
            get { return "WebFloatingPaneResizeMoveEventArgsDetail"; }
        }







 


        #region OldWidth






        /// <summary>
        /// No range check is made; any double, including a negative one, is stored and marked
        /// dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"oldWidth")]
        public double OldWidth
        {
            get 
            {
                return this._oldWidth;
            }
            set 
            { 
                this._oldWidth = value;
                this.MarkDirty("OldWidth");
            }
        }


        #endregion OldWidth

 


        #region NewWidth






        /// <summary>
        /// Set independently of OldWidth; no difference is computed here.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"newWidth")]
        public double NewWidth
        {
            get 
            {
                return this._newWidth;
            }
            set 
            { 
                this._newWidth = value;
                this.MarkDirty("NewWidth");
            }
        }


        #endregion NewWidth

 


        #region OldHeight






        /// <summary>
        /// Same pattern as OldWidth, marked dirty under OldHeight.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"oldHeight")]
        public double OldHeight
        {
            get 
            {
                return this._oldHeight;
            }
            set 
            { 
                this._oldHeight = value;
                this.MarkDirty("OldHeight");
            }
        }


        #endregion OldHeight

 


        #region NewHeight






        /// <summary>
        /// Same pattern as NewWidth, marked dirty under NewHeight.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"newHeight")]
        public double NewHeight
        {
            get 
            {
                return this._newHeight;
            }
            set 
            { 
                this._newHeight = value;
                this.MarkDirty("NewHeight");
            }
        }


        #endregion NewHeight

 


        #region OldLocation






        /// <summary>
        /// Point descriptions are stored by reference. OldLocation and NewLocation end up as the
        /// same object if the same instance is assigned to both.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"oldLocation")]
        public WebDockManagerPointDescription OldLocation
        {
            get 
            {
                return this._oldLocation;
            }
            set 
            { 
                this._oldLocation = value;
                this.MarkDirty("OldLocation");
            }
        }


        #endregion OldLocation

 


        #region NewLocation






        /// <summary>
        /// Replacing the point marks NewLocation dirty; edits inside the point object do not.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"newLocation")]
        public WebDockManagerPointDescription NewLocation
        {
            get 
            {
                return this._newLocation;
            }
            set 
            { 
                this._newLocation = value;
                this.MarkDirty("NewLocation");
            }
        }


        #endregion NewLocation



 
		#region Class Fields


		/// <summary>
		/// The alias matches this type's __qualifiedNameTS value in the metadata.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]private static string __marshalByValueAlias = "FloatingPaneResizeMoveEventArgsDetail";

		#endregion Class Fields




    }
}
