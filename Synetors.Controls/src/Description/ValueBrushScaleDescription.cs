/*
 * Describes a value brush scale: a brush scale with minimum and maximum values and an optional
 * logarithmic mode with an integer base. It registers this description with a
 * TypeDescriptionContext. Each setter stores the value and marks the property dirty, so only
 * assigned properties reach the description tree. The metadata class adds entries for the four
 * properties to the brush scale base entries, in one static dictionary reused across contexts. The
 * module's Register runs the brush scale module first and then this type's metadata Register,
 * which registers the brush scale metadata itself, so base registration is reached along both
 * paths.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class ValueBrushScaleDescription : BrushScaleDescription
    {
        
        /// <summary>
        /// An unassigned double stays 0 and is not emitted, because the tree builder skips
        /// properties that were never marked dirty.
        /// </summary>
        private double _minimumValue;
        
        private double _maximumValue;
        
        private bool _isLogarithmic;
        
        private int _logarithmBase;
        
        public override string Type
        {
            get
            {
                return "ValueBrushScale";
            }
        }
        
        [ClientNameAttribute("minimumValue")]
        public double MinimumValue
        {
            get
            {
                return this._minimumValue;
            }
            // No range check is made here: a minimum above the maximum, or a base of 0 or 1, is
            // stored and marked dirty exactly as given.
            set
            {
                this._minimumValue = value;
                this.MarkDirty("MinimumValue");
            }
        }
        
        [ClientNameAttribute("maximumValue")]
        public double MaximumValue
        {
            get
            {
                return this._maximumValue;
            }
            set
            {
                this._maximumValue = value;
                this.MarkDirty("MaximumValue");
            }
        }
        
        [ClientNameAttribute("isLogarithmic")]
        public bool IsLogarithmic
        {
            get
            {
                return this._isLogarithmic;
            }
            set
            {
                this._isLogarithmic = value;
                this.MarkDirty("IsLogarithmic");
            }
        }
        
        [ClientNameAttribute("logarithmBase")]
        public int LogarithmBase
        {
            get
            {
                return this._logarithmBase;
            }
            set
            {
                this._logarithmBase = value;
                this.MarkDirty("LogarithmBase");
            }
        }
    }
    public class ValueBrushScaleDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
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
            BrushScaleDescriptionMetadata.FillMetadata(metadata);
            metadata["MinimumValue"] = "Number:double";
            metadata["MaximumValue"] = "Number:double";
            metadata["IsLogarithmic"] = "Boolean";
            metadata["LogarithmBase"] = "Number:int";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            BrushScaleDescriptionMetadata.Register(context);
            // EnsureMetadata comes before context.Register so the static dictionary exists by the
            // time it is registered on the first call.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ValueBrushScale", () => new ValueBrushScaleDescription());
            context.Register("ValueBrushScale", _metadata);
        }
        
        static ValueBrushScaleDescriptionMetadata()
        {
        }
    }
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class ValueBrushScaleDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			BrushScaleDescriptionModule.Register(context);
			ValueBrushScaleDescriptionMetadata.Register(context);
		}
    }
}
