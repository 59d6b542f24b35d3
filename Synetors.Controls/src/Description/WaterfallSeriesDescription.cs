/*
 * Describes a waterfall series: a horizontal anchored category series with a negative brush, a
 * negative outline, and X and Y corner radii. The brushes are held as strings and the radii as
 * doubles, and every setter marks its property dirty so the tree builder emits only assigned
 * values. The metadata class records the two brushes as Brush entries and the radii as double
 * numbers on top of the horizontal base entries, in one static dictionary shared by every context.
 * Register installs the base metadata, then a constructor and this dictionary under
 * WaterfallSeries, and the module forwards to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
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
    public class WaterfallSeriesDescription : HorizontalAnchoredCategorySeriesDescription
    {
        
        /// <summary>
        /// The brush is kept as a string, and its metadata entry is Brush, so the tree carries this
        /// string form.
        /// </summary>
        private string _negativeBrush;
        
        private double _radiusX;
        
        private double _radiusY;
        
        private string _negativeOutline;
        
        public override string Type
        {
            get
            {
                return "WaterfallSeries";
            }
        }
        
        [ClientNameAttribute("negativeBrush")]
        public string NegativeBrush
        {
            get
            {
                return this._negativeBrush;
            }
            set
            {
                this._negativeBrush = value;
                this.MarkDirty("NegativeBrush");
            }
        }
        
        [ClientNameAttribute("radiusX")]
        public double RadiusX
        {
            get
            {
                return this._radiusX;
            }
            // Any double is stored, negative or NaN included, because nothing here clamps the
            // radius.
            set
            {
                this._radiusX = value;
                this.MarkDirty("RadiusX");
            }
        }
        
        [ClientNameAttribute("radiusY")]
        public double RadiusY
        {
            get
            {
                return this._radiusY;
            }
            set
            {
                this._radiusY = value;
                this.MarkDirty("RadiusY");
            }
        }
        
        [ClientNameAttribute("negativeOutline")]
        public string NegativeOutline
        {
            get
            {
                return this._negativeOutline;
            }
            set
            {
                this._negativeOutline = value;
                this.MarkDirty("NegativeOutline");
            }
        }
    }
    public class WaterfallSeriesDescriptionMetadata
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
            // The base entries are written first, so any of the four entries below with the same
            // key as a base entry would override it.
            HorizontalAnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["NegativeBrush"] = "Brush";
            metadata["RadiusX"] = "Number:double";
            metadata["RadiusY"] = "Number:double";
            metadata["NegativeOutline"] = "Brush";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The constructor is stored under the same string that the Type property returns, so
            // that name maps back to this class.
            context.RegisterDescriptionConstructor("WaterfallSeries", () => new WaterfallSeriesDescription());
            context.Register("WaterfallSeries", _metadata);
        }
        
        static WaterfallSeriesDescriptionMetadata()
        {
        }
    }
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class WaterfallSeriesDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			WaterfallSeriesDescriptionMetadata.Register(context);
		}
    }
}
