/*
 * Describes the abstract vertical anchored category series, which adds string references to an X
 * axis and a Y axis on top of the anchored category series base. Setting either reference stores
 * it and marks it dirty for the tree builder. The metadata class adds an entry for each reference,
 * plus a companion @nameBinding entry set to true, to the base entries in a static dictionary
 * shared across contexts. Because the description class is abstract, Register installs only the
 * metadata under the type name, with no constructor, and no module class wraps it.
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
    public abstract class VerticalAnchoredCategorySeriesDescription : AnchoredCategorySeriesDescription
    {
        
        private string _xAxisRef;
        
        private string _yAxisRef;
        
        public override string Type
        {
            get
            {
                return "VerticalAnchoredCategorySeries";
            }
        }
        
        [ClientNameAttribute("xAxisRef")]
        public string XAxisRef
        {
            get
            {
                return this._xAxisRef;
            }
            set
            {
                // The reference is kept as a plain string, and this setter does not check that an
                // axis with that name exists.
                this._xAxisRef = value;
                this.MarkDirty("XAxisRef");
            }
        }
        
        [ClientNameAttribute("yAxisRef")]
        public string YAxisRef
        {
            get
            {
                return this._yAxisRef;
            }
            set
            {
                this._yAxisRef = value;
                this.MarkDirty("YAxisRef");
            }
        }
    }
    public class VerticalAnchoredCategorySeriesDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // MarkSeen runs only when the context does not already report this dictionary, but
            // context.Register is still called either way.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            AnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
            metadata["XAxisRef@nameBinding"] = "true";
            metadata["YAxisRef"] = "(w:YAxis,p:YAxis)DataRef::object";
            metadata["YAxisRef@nameBinding"] = "true";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            AnchoredCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("VerticalAnchoredCategorySeries", _metadata);
        }
        
        static VerticalAnchoredCategorySeriesDescriptionMetadata()
        {
        }
    }
}
