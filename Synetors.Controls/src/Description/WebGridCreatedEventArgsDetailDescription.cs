/*
 * Describes the detail of a grid-created event, extending WebBaseEventArgsDetailDescription with a
 * parent ID, the created hierarchical grid and the parent row's data. Each setter stores the value
 * and calls MarkDirty with the property name on every assignment. Type overrides the base value,
 * so this detail is identified and registered under its own name.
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
    public class WebGridCreatedEventArgsDetailDescription : WebBaseEventArgsDetailDescription
    {
         /// <summary>
         /// ParentID and ParentRowData stay untyped objects, matching their "Unknown" metadata
         /// tags; no conversion happens on set.
         /// </summary>
         object _parentID;
         WebHierarchicalGridDescription _grid;
         object _parentRowData;

        [System.Runtime.CompilerServices.ClientNameAttribute("parentID")]
        public  object ParentID
        {
            get { return _parentID; }
            set 
            {
                _parentID = value;
                MarkDirty(@"ParentID");
            }
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("grid")]
        public  WebHierarchicalGridDescription Grid
        {
            get { return _grid; }
            set 
            {
                _grid = value;
                MarkDirty(@"Grid");
            }
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("parentRowData")]
        public  object ParentRowData
        {
            get { return _parentRowData; }
            set 
            {
                _parentRowData = value;
                MarkDirty(@"ParentRowData");
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        static bool __marshalByValue = true;
        /// <summary>
        /// The alias equals the __qualifiedNameTS value minus its String: prefix.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        static string __marshalByValueAlias = "GridCreatedEventArgsDetail";

        /// <summary>
        /// Overrides the base Type, so code reading Type through a base reference gets
        /// "WebGridCreatedEventArgsDetail".
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebGridCreatedEventArgsDetail";
            }
        }

        public WebGridCreatedEventArgsDetailDescription() 
        {  
 
        }

    }
}
