/*
 * Describes the filtering-expression variant of the expression-tree-or-filtering-expression union.
 * It adds no properties of its own; it only replaces the type key, so all data handling comes from
 * the base description.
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
    public class WebFilteringExpressionsTreeOrFilteringExpressionDescription : WebExpressionTreeOrFilteringExpressionDescription
    {
        /// <summary>
        /// Overrides the base key. It must stay equal to the string
        /// WebFilteringExpressionsTreeOrFilteringExpressionDescriptionMetadata.Register uses for
        /// its constructor and metadata.
        /// </summary>
        public override string Type
        {
            get { return "WebFilteringExpressionsTreeOrFilteringExpression"; }
        }


        #region Constructors


        public WebFilteringExpressionsTreeOrFilteringExpressionDescription()
        {

        }

        #endregion Constructors








    }
}
