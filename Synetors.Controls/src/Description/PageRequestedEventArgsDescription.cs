/*
 * Describes a paging request as five values (a schema-request flag, a request id, a data source
 * id, a page index and a page size) and registers their metadata with a TypeDescriptionContext.
 * The metadata marks the four integers as "Number:int" and the flag as "Boolean". Registration
 * builds the shared dictionary once, marks it seen for the context, then binds the type name to a
 * constructor and the metadata.
 */
using Synetors.Controls;
using System.Collections.Generic;
using System;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PageRequestedEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// All five fields default to false or 0 when the parameterless constructor is used, so a
        /// new description reads as page index 0 with size 0 until it is set.
        /// </summary>
        private bool _isSchemaRequest;
        private int _requestId;
        private int _dataSourceId;
        private int _pageIndex;
        private int _pageSize;
        public virtual string Type
        {
            get { return "PageRequestedEventArgs"; }
        }
        public PageRequestedEventArgsDescription() { }
        [System.Runtime.CompilerServices.ClientNameAttribute("isSchemaRequest")]
        public bool IsSchemaRequest
        {
            get { return _isSchemaRequest; }
            // The setter reports "IsSchemaRequest" through MarkDirty, which is the same key that
            // FillMetadata writes.
            set { _isSchemaRequest = value; this.MarkDirty("IsSchemaRequest"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("requestId")]
        public int RequestId
        {
            get { return _requestId; }
            set { _requestId = value; this.MarkDirty("RequestId"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("dataSourceId")]
        public int DataSourceId
        {
            get { return _dataSourceId; }
            set { _dataSourceId = value; this.MarkDirty("DataSourceId"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("pageIndex")]
        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; this.MarkDirty("PageIndex"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("pageSize")]
        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; this.MarkDirty("PageSize"); }
        }
    }
    public class PageRequestedEventArgsDescriptionMetadata {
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
            // The key order here follows the field order; it gives no meaning to page index or
            // size, and no range is enforced for either.
            metadata["IsSchemaRequest"] = "Boolean";
            metadata["RequestId"] = "Number:int";
            metadata["DataSourceId"] = "Number:int";
            metadata["PageIndex"] = "Number:int";
            metadata["PageSize"] = "Number:int";
        }
        /// <summary>
        /// EnsureMetadata must run before context.Register, because _metadata is still null until
        /// its first call.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PageRequestedEventArgs", () => { return new PageRequestedEventArgsDescription(); });
            context.Register("PageRequestedEventArgs", _metadata);
        }    }
}
