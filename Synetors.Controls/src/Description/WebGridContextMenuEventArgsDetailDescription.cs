/*
 * Describes the detail payload of a grid context-menu event: the cell and row as typed
 * descriptions, plus the event as an untyped object. Each setter stores the value and then calls
 * MarkDirty with its property name on every assignment, including null.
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
    public class WebGridContextMenuEventArgsDetailDescription : Description
    {
         WebCellTypeDescription _cell;
         /// <summary>
         /// Held as object to match its "Unknown" metadata tag; no type check is applied on set.
         /// </summary>
         object _event;
         WebRowTypeDescription _row;

        /// <summary>
        /// Client names are the lower-case cell, event and row, while MarkDirty and the metadata
        /// keys use Cell, Event and Row.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("cell")]
        public  WebCellTypeDescription Cell
        {
            get { return _cell; }
            set 
            {
                _cell = value;
                MarkDirty(@"Cell");
            }
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("event")]
        public  object Event
        {
            get { return _event; }
            set 
            {
                _event = value;
                MarkDirty(@"Event");
            }
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("row")]
        public  WebRowTypeDescription Row
        {
            get { return _row; }
            set 
            {
                _row = value;
                MarkDirty(@"Row");
            }
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        static string __marshalByValueAlias = "GridContextMenuEventArgsDetail";

        /// <summary>
        /// Returns the name that WebGridContextMenuEventArgsDetailDescriptionMetadata uses to
        /// register the constructor and the metadata.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebGridContextMenuEventArgsDetail";
            }
        }

        public WebGridContextMenuEventArgsDetailDescription() 
        {  
 
        }

    }
}
