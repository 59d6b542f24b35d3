/*
 * Holds the settable state of one data grid summary result: group key reference, property name,
 * operand, value, summary index and a display flag. Each setter stores the new value and then
 * calls MarkDirty with the property's name, so the base Description learns of the change.
 * ClientName attributes give each property a camelCase name. No setter validates or converts its
 * input; the allowed operand names and the property types are described separately in
 * DataGridSummaryResultDescriptionMetadata.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class DataGridSummaryResultDescription : Description
    {
        /// <summary>
        /// These static fields are not read in this class; the metadata table lists
        /// "__marshalByValue" as a Boolean entry.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "DefaultSummaryResult";

        private string _groupKeyRef;
        private string _propertyName;
        private string _operand;
        private object _value;
        private int _summaryIndex;
		private bool _shouldDisplay;

        /// <summary>
        /// Must match the "DataGridSummaryResult" key used when the metadata and constructor are
        /// registered.
        /// </summary>
        public virtual string Type { get { return "DataGridSummaryResult"; } }

        public DataGridSummaryResultDescription() : base() { }

        [ClientName("groupKeyRef")]
        public string GroupKeyRef
        {
            get { return _groupKeyRef; }
            set { _groupKeyRef = value; MarkDirty("GroupKeyRef"); }
        }

        [ClientName("propertyName")]
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; MarkDirty("PropertyName"); }
        }

        /// <summary>
        /// Any string is accepted here; the metadata's "Operand@names" entry lists Min, Max, Sum,
        /// Average, Count and Custom.
        /// </summary>
        [ClientName("operand")]
        public string Operand
        {
            get { return _operand; }
            set { _operand = value; MarkDirty("Operand"); }
        }

        /// <summary>
        /// Typed as object because the metadata declares this entry as "Unknown".
        /// </summary>
        [ClientName("value")]
        public object Value
        {
            get { return _value; }
            set { _value = value; MarkDirty("Value"); }
        }

        /// <summary>
        /// Defaults to 0 until set.
        /// </summary>
        [ClientName("summaryIndex")]
        public int SummaryIndex
        {
            get { return _summaryIndex; }
            set { _summaryIndex = value; MarkDirty("SummaryIndex"); }
        }

        [ClientName("shouldDisplay")]
        public bool ShouldDisplay
        {
            get { return _shouldDisplay; }
            set { _shouldDisplay = value; MarkDirty("ShouldDisplay"); }
        }
		
    }
}
