/*
 * Describes page-changed event arguments as a page number and a data reference, and registers
 * their metadata and a constructor with a TypeDescriptionContext. It follows the same lazy,
 * shared-dictionary registration as the other description files.
 */
using Synetors.Controls;
using System.Collections.Generic;
using System;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PageChangedEventArgsDescription : Synetors.Controls.Description.Description
    {
        private int _page;
        /// <summary>
        /// Held as a string here, while its metadata gives a more detailed DataRef descriptor.
        /// </summary>
        private string _dataRef;
        public virtual string Type
        {
            get { return "PageChangedEventArgs"; }
        }
        public PageChangedEventArgsDescription() { }
        [System.Runtime.CompilerServices.ClientNameAttribute("page")]
        public int Page
        {
            get { return _page; }
            set { _page = value; this.MarkDirty("Page"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("dataRef")]
        public string DataRef
        {
            get { return _dataRef; }
            set { _dataRef = value; this.MarkDirty("DataRef"); }
        }
    }
    public class PageChangedEventArgsDescriptionMetadata {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["Page"] = "Number:int";
            // The descriptor string is kept exactly as written and is read by the context, not by
            // this class.
            metadata["DataRef"] = "(w:Data,p:Data)DataRef:object";
        }
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PageChangedEventArgs", () => { return new PageChangedEventArgsDescription(); });
            // The key "PageChangedEventArgs" has to match the Type getter above.
            context.Register("PageChangedEventArgs", _metadata);
        }    }
}
