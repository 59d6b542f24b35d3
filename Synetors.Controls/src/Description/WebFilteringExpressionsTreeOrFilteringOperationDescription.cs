/*
 * Describes the filtering-operation variant of the expression-tree-or-filtering-operation union;
 * it holds no properties beyond those inherited from Description.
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
    public class WebFilteringExpressionsTreeOrFilteringOperationDescription : Description
    {
        /// <summary>
        /// Virtual so a derived description can return its own key. The value matches the key its
        /// metadata class registers under.
        /// </summary>
        public virtual string Type
        {
            get { return "WebFilteringExpressionsTreeOrFilteringOperation"; }
        }


        #region Constructors


        public WebFilteringExpressionsTreeOrFilteringOperationDescription()
        {

        }

        #endregion Constructors















    }
}
