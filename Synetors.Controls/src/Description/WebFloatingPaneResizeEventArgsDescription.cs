/*
 * Wraps the payload of a floating pane resize event in a single Detail property. Setting Detail
 * stores the reference and marks it dirty under the same name the metadata uses.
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
    public class WebFloatingPaneResizeEventArgsDescription : Description
    {
        
        
        public virtual string Type
        {
            get { return "WebFloatingPaneResizeEventArgs"; }
        }
	#region Instance Fields


		/// <summary>
		/// Null until assigned.
		/// </summary>
		private WebFloatingPaneResizeEventArgsDetailDescription _detail;



        #endregion Instance Fields



        #region Constructors


        public WebFloatingPaneResizeEventArgsDescription()
        {

        }

        #endregion Constructors





        #region Detail






        /// <summary>
        /// Replacing the detail object marks this property dirty. Changes made through the detail's
        /// own setters call MarkDirty on the detail object instead.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"detail")]
        public WebFloatingPaneResizeEventArgsDetailDescription Detail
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
		/// The alias matches the metadata's qualified name, FloatingPaneResizeEventArgs.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "FloatingPaneResizeEventArgs";

		#endregion Class Fields


    }
}
