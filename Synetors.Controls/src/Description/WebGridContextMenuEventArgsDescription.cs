/*
 * Describes a grid context-menu event argument as a description object holding one Detail
 * sub-description. Setting Detail flags the change through MarkDirty, and the Type string is the
 * key that its metadata class registers under.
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
    public class WebGridContextMenuEventArgsDescription : Description
    {
         WebGridContextMenuEventArgsDetailDescription _detail;

        [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public  WebGridContextMenuEventArgsDetailDescription Detail
        {
            get { return _detail; }
            // Marks dirty on every assignment, including null or an unchanged value. The name
            // passed matches the "Detail" key in the metadata dictionary.
            set 
            {
                _detail = value;
                MarkDirty(@"Detail");
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        static bool __marshalByValue = true;
        /// <summary>
        /// Equals the __qualifiedNameTS value in the metadata, minus its String: prefix.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        static string __marshalByValueAlias = "GridContextMenuEventArgs";

        public virtual string Type
        {
            get
            {
                return "WebGridContextMenuEventArgs";
            }
        }

        public WebGridContextMenuEventArgsDescription() 
        {  
 
        }

    }
}
