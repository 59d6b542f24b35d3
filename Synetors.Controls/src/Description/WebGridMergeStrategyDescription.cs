/*
 * Describes a grid merge strategy as a description with no properties; only its Type name
 * identifies it.
 */
using Synetors.Controls.Grids;
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.TextFormatting;
using Synetors.Samples.Framework;
using Synetors.Framework;
using Synetors.Collections;
using Synetors.Controls.Charts;
using Synetors.Utility;
using System.Xml.Serialization;
using Synetors.DataSources;
using Description;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebGridMergeStrategyDescription : Description
    {
        /// <summary>
        /// Virtual, so a derived description can report its own name in place of
        /// "WebGridMergeStrategy".
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebGridMergeStrategy";
            }
        }

        /// <summary>
        /// Parameterless, with nothing to initialise.
        /// </summary>
        public WebGridMergeStrategyDescription() 
        {  
 
        }

    }
}
