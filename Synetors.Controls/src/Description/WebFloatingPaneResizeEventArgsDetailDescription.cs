/*
 * Carries the details of a floating pane resize: the pane involved and which resizer was used. It
 * is also the base for the resize-move detail description, which overrides Type and adds sizes and
 * locations. Setters store their values and mark the property dirty by name.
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
    public class WebFloatingPaneResizeEventArgsDetailDescription : Description
    {
        
        
        /// <summary>
        /// Virtual because WebFloatingPaneResizeMoveEventArgsDetailDescription overrides it with
        /// its own key.
        /// </summary>
        public virtual string Type
        {
            get { return "WebFloatingPaneResizeEventArgsDetail"; }
        }
	#region Instance Fields


		private WebSplitPaneDescription _sourcePane;


		private string _resizerLocation;



        #endregion Instance Fields



        #region Constructors


        public WebFloatingPaneResizeEventArgsDetailDescription()
        {

        }

        #endregion Constructors





        #region SourcePane






        /// <summary>
        /// Stored by reference; changes inside the split pane description do not mark SourcePane
        /// dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"sourcePane")]
        public WebSplitPaneDescription SourcePane
        {
            get 
            { 
                return this._sourcePane; 
            }
            set 
            {
                this._sourcePane = value; 
                this.MarkDirty("SourcePane");
            }
        }


        #endregion SourcePane

 


        #region ResizerLocation






        /// <summary>
        /// A plain string. The metadata lists eight names, Top through BottomRight, but the setter
        /// accepts any value, including null.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"resizerLocation")]
        public string ResizerLocation
        {
            get 
            { 
                return this._resizerLocation; 
            }
            set 
            {
                this._resizerLocation = value; 
                this.MarkDirty("ResizerLocation");
            }
        }


        #endregion ResizerLocation



 		#region Class Fields


		/// <summary>
		/// The alias matches the metadata's qualified name for this detail type.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "FloatingPaneResizeEventArgsDetail";

		#endregion Class Fields


    }
}
