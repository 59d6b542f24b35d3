/*
 * Holds four reference names for a description keyed "CalloutContentUpdatingEventArgs" and
 * registers their metadata. Each setter stores the string and calls MarkDirty with the property
 * name. The metadata class lazily fills a static dictionary, then Register hands the context a
 * factory and that dictionary under the same key. No other description metadata is registered,
 * since none of its properties refers to another description type.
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
    public class CalloutContentUpdatingEventArgsDescription : Description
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

        private string _contentRef;
        [System.Runtime.CompilerServices.ClientNameAttribute("contentRef")]
        public string ContentRef { 
            get {
                return _contentRef;
            }
             set {
                _contentRef = value;
                MarkDirty("ContentRef");
            }
        }
        /// <summary>
        /// Must stay equal to the key used by Register below.
        /// </summary>
        public virtual string Type {
            get {
                return "CalloutContentUpdatingEventArgs";
            }
        }
        public CalloutContentUpdatingEventArgsDescription() {}
    }

    public class CalloutContentUpdatingEventArgsDescriptionMetadata {      private static Dictionary<string, string> _metadata;    
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>(); 
                FillMetadata(_metadata);
            }
            // A context that already reports this dictionary is left unchanged; with no
            // dependencies, MarkSeen is the only other step.
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }        
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // Unlike the callout annotation entries, each bracketed list here adds a j: name in
            // lower camel case, such as xValue for XValue, alongside the w: and p: names.
            metadata["XValueRef"] = "(w:XValue,j:xValue,p:XValue)DataRef";
            metadata["YValueRef"] = "(w:YValue,j:yValue,p:YValue)DataRef";
            metadata["ItemRef"] = "(w:Item,j:item,p:Item)DataRef";
            metadata["ContentRef"] = "(w:Content,j:content,p:Content)DataRef";
        }        
        /// <summary>
        /// EnsureMetadata has to come first so that _metadata is not null when it is passed to
        /// context.Register.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // Registers a factory lambda, producing a new instance on each call.
            context.RegisterDescriptionConstructor("CalloutContentUpdatingEventArgs", () => { return new CalloutContentUpdatingEventArgsDescription(); });
            context.Register("CalloutContentUpdatingEventArgs", _metadata);
        }
    }
} // namespace Synetors.Controls.Description
    
#pragma warning restore 1591
