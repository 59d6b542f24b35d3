/*
 * Wraps the payload of a for-of data change event in one Detail property; assigning it stores the
 * reference and marks Detail dirty. Static fields pair a marshal-by-value flag with the alias
 * ForOfDataChangeEventArgs.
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
    public class WebForOfDataChangeEventArgsDescription : Description
    {
        
        
        /// <summary>
        /// Virtual so a derived description can return its own key.
        /// </summary>
        public virtual string Type
        {
            get { return "WebForOfDataChangeEventArgs"; }
        }
	#region Instance Fields


		private WebForOfDataChangeEventArgsDetailDescription _detail;



        #endregion Instance Fields



        #region Constructors


        public WebForOfDataChangeEventArgsDescription()
        {

        }

        #endregion Constructors





        #region Detail






        /// <summary>
        /// Null until assigned. Setting null is accepted and still marks the property dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"detail")]
        public WebForOfDataChangeEventArgsDetailDescription Detail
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
		/// The alias repeats the type key without its Web prefix.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]
		private static string __marshalByValueAlias = "ForOfDataChangeEventArgs";

		#endregion Class Fields


    }
}
