/*
 * Describes a grid-created event argument holding one Detail sub-description, whose setter flags
 * the change through MarkDirty. The Type string is the key that its metadata class registers
 * under.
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
    public class WebGridCreatedEventArgsDescription : Description
    {
         WebGridCreatedEventArgsDetailDescription _detail;

        [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public  WebGridCreatedEventArgsDetailDescription Detail
        {
            get { return _detail; }
            // Flags on every assignment, including null or the same value. The name matches the
            // "Detail" metadata key.
            set 
            {
                _detail = value;
                MarkDirty(@"Detail");
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        static bool __marshalByValue = true;
        /// <summary>
        /// Equals the __qualifiedNameTS value in the metadata, without the String: prefix.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        static string __marshalByValueAlias = "GridCreatedEventArgs";

        public virtual string Type
        {
            get
            {
                return "WebGridCreatedEventArgs";
            }
        }

        /// <summary>
        /// Called by the factory lambda that the metadata class registers.
        /// </summary>
        public WebGridCreatedEventArgsDescription() 
        {  
 
        }

    }
}
