/*
 * Holds the fields of an axis matcher. Each setter stores the value and calls MarkDirty with the
 * property name, which also appears as a key in AxisMatcherDescriptionMetadata. Two static fields
 * hold a by-value flag and an alias string, and the metadata table lists __marshalByValue as a
 * Boolean entry under the field's own name.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;


namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public partial class AxisMatcherDescription : Description
        {
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "AxisMatcher";
        private string _title;
        [ClientName("title")]
        public string Title
        {
            get
            {
            return this._title;
            }
            set
            {
                this._title = value;
                this.MarkDirty("Title");
            }
        }
        /// <summary>
        /// Index and TypedIndex are separate ints that both start at 0; setting one never changes
        /// the other.
        /// </summary>
        private int _index;
        [ClientName("index")]
        public int Index
        {
            get
            {
            return this._index;
            }
            set
            {
                this._index = value;
                this.MarkDirty("Index");
            }
        }
        /// <summary>
        /// MemberPathType, MemberPath and AxisType are free strings with no validation, so an empty
        /// or null value is stored and marked like any other.
        /// </summary>
        private string _memberPathType;
        [ClientName("memberPathType")]
        public string MemberPathType
        {
            get
            {
            return this._memberPathType;
            }
            set
            {
                this._memberPathType = value;
                this.MarkDirty("MemberPathType");
            }
        }
        private string _memberPath;
        [ClientName("memberPath")]
        public string MemberPath
        {
            get
            {
            return this._memberPath;
            }
            set
            {
                this._memberPath = value;
                this.MarkDirty("MemberPath");
            }
        }
        private string _axisType;
        [ClientName("axisType")]
        public string AxisType
        {
            get
            {
            return this._axisType;
            }
            set
            {
                this._axisType = value;
                this.MarkDirty("AxisType");
            }
        }
        private int _typedIndex;
        [ClientName("typedIndex")]
        public int TypedIndex
        {
            get
            {
            return this._typedIndex;
            }
            set
            {
                this._typedIndex = value;
                this.MarkDirty("TypedIndex");
            }
        }
        /// <summary>
        /// Returns AxisMatcher, which is the name passed to RegisterDescriptionConstructor and
        /// context.Register and is also the text of the static alias.
        /// </summary>
        public virtual string Type
            {
            get { return "AxisMatcher"; }
            }
        }
}
