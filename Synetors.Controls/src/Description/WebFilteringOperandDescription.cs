/*
 * Describes a filtering operand as a holder for an array of filtering operations. Assigning
 * Operations stores the array and flags the property through MarkDirty, under the same name its
 * metadata uses as a key.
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
    public class WebFilteringOperandDescription : Description
    {
		#region Instance Fields
        
        private WebFilteringOperationDescription[] _operations;



		#endregion Instance Fields



        #region Constructors


        public WebFilteringOperandDescription()
        {

        }

		#endregion Constructors

		public virtual string Type
        {
            get { return "WebFilteringOperand"; }
        }
		








 


        #region Operations






        /// <summary>
        /// Keeps the array reference as given. Changing elements inside the array does not call
        /// MarkDirty; only assigning an array does, even when it is the same array again.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"operations")]
        public WebFilteringOperationDescription[] Operations
        {
            get 
            {
                return this._operations;
            }
            set 
            { 
                this._operations = value;
                this.MarkDirty("Operations");
            }
        }


        #endregion Operations




    }
}
