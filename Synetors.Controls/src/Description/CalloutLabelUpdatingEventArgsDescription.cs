/*
 * Holds the values of a description keyed "CalloutLabelUpdatingEventArgs": three data references,
 * a label reference, a series description and a series name. Each setter stores its value and
 * calls MarkDirty with the property name, which is also the metadata key. The metadata class fills
 * one static dictionary on first use. For a context that does not yet report that dictionary, it
 * marks the dictionary seen and registers the series metadata, because the Series entry is
 * ExportedType:Series. Register then gives the context a factory and the dictionary under the key
 * the Type property returns.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using Synetors.Shared;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.DontHideAttribute]
    public class CalloutLabelUpdatingEventArgsDescription : Description
    {
        private string _xValueRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("xValueRef")]
        public string XValueRef { 
            get {
                return _xValueRef;
            }
             set {
                _xValueRef = value;
                MarkDirty("XValueRef");
            }
        }

        private string _yValueRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("yValueRef")]
        public string YValueRef { 
            get {
                return _yValueRef;
            }
             set {
                _yValueRef = value;
                MarkDirty("YValueRef");
            }
        }

        private string _itemRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("itemRef")]
        public string ItemRef { 
            get {
                return _itemRef;
            }
             set {
                _itemRef = value;
                MarkDirty("ItemRef");
            }
        }

        /// <summary>
        /// Holds a description object, while SeriesName holds plain text; the two are set
        /// independently and nothing here keeps them in agreement.
        /// </summary>
        private SeriesDescription _series;
        [System.Runtime.CompilerServices.ClientNameAttribute("series")]
        public SeriesDescription Series { 
            get {
                return _series;
            }
             set {
                _series = value;
                MarkDirty("Series");
            }
        }

        private string _seriesName;
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesName")]
        public string SeriesName { 
            get {
                return _seriesName;
            }
             set {
                _seriesName = value;
                MarkDirty("SeriesName");
            }
        }

        private string _labelRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("labelRef")]
        public string LabelRef { 
            get {
                return _labelRef;
            }
             set {
                _labelRef = value;
                MarkDirty("LabelRef");
            }
        }
        /// <summary>
        /// Must stay equal to the key strings in Register.
        /// </summary>
        public virtual string Type {
            get {
                return "CalloutLabelUpdatingEventArgs";
            }
        }
        public CalloutLabelUpdatingEventArgsDescription() {}
    }

    public class CalloutLabelUpdatingEventArgsDescriptionMetadata {      private static Dictionary<string, string> _metadata;    
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>(); 
                FillMetadata(_metadata);
            }
            // Returns early for a context that already reports this dictionary, skipping MarkSeen
            // and the series registration.
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);


	        SeriesDescriptionMetadata.Register(context);
        }        
        /// <summary>
        /// Like the content-updating arguments, each DataRef list carries w:, j: and p: names;
        /// SeriesName is plain String, and Series points at the exported Series type.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["XValueRef"] = "(w:XValue,j:xValue,p:XValue)DataRef";
            metadata["YValueRef"] = "(w:YValue,j:yValue,p:YValue)DataRef";
            metadata["ItemRef"] = "(w:Item,j:item,p:Item)DataRef";
            metadata["Series"] = "ExportedType:Series";
            metadata["SeriesName"] = "String";
            metadata["LabelRef"] = "(w:Label,j:label,p:Label)DataRef";
        }        
        /// <summary>
        /// EnsureMetadata runs first so that the static dictionary exists before context.Register
        /// receives it.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // The factory creates a fresh instance on each call.
            context.RegisterDescriptionConstructor("CalloutLabelUpdatingEventArgs", () => { return new CalloutLabelUpdatingEventArgsDescription(); });
            context.Register("CalloutLabelUpdatingEventArgs", _metadata);
        }
    }
} // namespace Synetors.Controls.Description
    
#pragma warning restore 1591
