/*
 * Describes a filtering strategy with no properties; only its type key is defined here, and
 * everything else comes from Description.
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
    public class WebFilteringStrategyDescription : Description
    {
        /// <summary>
        /// The key must match the name the metadata class registers the constructor under.
        /// </summary>
        public virtual string Type
        {
            get { return "WebFilteringStrategy"; }
        }


        #region Constructors


        public WebFilteringStrategyDescription()
        {

        }

        #endregion Constructors










    }
}
