/*
 * Describes a time-based X axis and registers it with a TypeDescriptionContext.
 * TimeXAxisDescription adds arrays of breaks, label formats and intervals, plus a labelling mode
 * string, to the time-axis base. Each property is marked dirty when assigned, so the tree builder
 * emits only what was set. TimeXAxisDescriptionMetadata merges the base axis entries with entries
 * for these four properties into one static dictionary, filled once and reused for every context.
 * Register registers the base metadata first, then a constructor and this dictionary under
 * TimeXAxis, and the module class only forwards to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class TimeXAxisDescription : TimeAxisBaseDescription
    {
        
        private TimeAxisBreakDescription[] _breaks;
        
        private string _labellingMode;
        
        private TimeAxisLabelFormatDescription[] _labelFormats;
        
        private TimeAxisIntervalDescription[] _intervals;
        
        public override string Type
        {
            get
            {
                return "TimeXAxis";
            }
        }
        
        [ClientNameAttribute("breaks")]
        public TimeAxisBreakDescription[] Breaks
        {
            get
            {
                return this._breaks;
            }
            set
            {
                // The setter stores the array reference itself. Replacing elements inside an array
                // already assigned never calls MarkDirty, so only assigning a new array marks
                // Breaks dirty; LabelFormats and Intervals behave the same way.
                this._breaks = value;
                this.MarkDirty("Breaks");
            }
        }
        
        [ClientNameAttribute("labellingMode")]
        public string LabellingMode
        {
            get
            {
                return this._labellingMode;
            }
            set
            {
                this._labellingMode = value;
                this.MarkDirty("LabellingMode");
            }
        }
        
        [ClientNameAttribute("labelFormats")]
        public TimeAxisLabelFormatDescription[] LabelFormats
        {
            get
            {
                return this._labelFormats;
            }
            set
            {
                this._labelFormats = value;
                this.MarkDirty("LabelFormats");
            }
        }
        
        [ClientNameAttribute("intervals")]
        public TimeAxisIntervalDescription[] Intervals
        {
            get
            {
                return this._intervals;
            }
            set
            {
                this._intervals = value;
                this.MarkDirty("Intervals");
            }
        }
    }
    public class TimeXAxisDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                // The dictionary is filled only while the static field is null, so later calls,
                // even with other contexts, reuse the same instance.
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The base entries are written first, so any entry below with the same key would
            // replace the base value.
            TimeAxisBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["Breaks"] = "Collection:TimeAxisBreak:TimeAxisBreakCollection:TimeAxisBreak";
            metadata["LabellingMode"] = "ExportedType:string:TimeAxisLabellingMode";
            // A companion key with the @names suffix lists the accepted labelling mode names,
            // separated by semicolons.
            metadata["LabellingMode@names"] = "Auto;Normal;Compressed";
            metadata["LabelFormats"] = "Collection:TimeAxisLabelFormat:TimeAxisLabelFormatCollection:TimeAxisLabelFormat";
            metadata["Intervals"] = "Collection:TimeAxisInterval:TimeAxisIntervalCollection:TimeAxisInterval";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            TimeAxisBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TimeXAxis", () => new TimeXAxisDescription());
            context.Register("TimeXAxis", _metadata);
        }
        
        static TimeXAxisDescriptionMetadata()
        {
        }
    }
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class TimeXAxisDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			TimeXAxisDescriptionMetadata.Register(context);
		}
    }
}
