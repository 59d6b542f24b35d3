/*
 * Wraps the payload of a floating pane resize-move event in one Detail property. It follows the
 * same pattern as the plain resize event args but is typed to the move detail.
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
    public class WebFloatingPaneResizeMoveEventArgsDescription : Description
    {
        
        
        /// <summary>
        /// Virtual so a derived description can return its own key.
        /// </summary>
        public virtual string Type
        {
            get { return "WebFloatingPaneResizeMoveEventArgs"; }
        }
	#region Instance Fields


		private WebFloatingPaneResizeMoveEventArgsDetailDescription _detail;



        #endregion Instance Fields



        #region Constructors


        public WebFloatingPaneResizeMoveEventArgsDescription()
        {

        }

        #endregion Constructors





        #region Detail






        /// <summary>
        /// Typed to the move detail description, which derives from the resize detail, so it
        /// carries both sets of properties. Assigning it marks Detail dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"detail")]
        public WebFloatingPaneResizeMoveEventArgsDetailDescription Detail
        {
            get 
            { 
                return this._detail; 
            }
            set 
            {
                this._detail = value; 
                this.MarkDirty("Detail");
            }
        }


        #endregion Detail



 		#region Class Fields


		/// <summary>
		/// The alias matches the metadata's qualified name, FloatingPaneResizeMoveEventArgs.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "FloatingPaneResizeMoveEventArgs";

		#endregion Class Fields


    }
}
