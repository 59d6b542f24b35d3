using System;
using System.ComponentModel;
using Synetors.Controls.DataSource;

namespace Synetors.Windows.DataPresenter.DataSources
{
    /// <summary>
    /// Describes one schema property of DynamicDataItem; PropertyID is the index into the item's
    /// value array.
    /// </summary>
    public class DynamicDataItemPropertyDescriptor : PropertyDescriptor
    {
        private Type _type;
        private int _propID;
        private bool _isReadOnly;

        /// <summary>
        /// Read-only unless a caller passes false. The context creates every descriptor with the
        /// default, so SetValue throws for those.
        /// </summary>
        internal DynamicDataItemPropertyDescriptor(string name, Type type, int propID, bool isReadOnly = true, Attribute[] attributes = null)
            : base(name, attributes)
        {
            this._type = type;
            this._propID = propID;
            this._isReadOnly = isReadOnly;
        }

        public override Type ComponentType
        {
            get { return typeof(DynamicDataItem); }
        }

        public override bool IsReadOnly
        {
            get { return _isReadOnly; }
        }

        public override Type PropertyType
        {
            get { return _type; }
        }
        public override bool CanResetValue(object component)
        {
            return false;
        }

        private static readonly string s_INVALID_OPERATION_MESSAGE = "DynamicDataItemPropertyDescriptor can only provide property services for components of type DynamicDataItem.";
        /// <summary>
        /// Reading a placeholder returns null instead of throwing.
        /// </summary>
        public override object GetValue(object component)
        {
            DynamicDataItem item = (component as DynamicDataItem);
            if (item == null)
                throw new InvalidOperationException(s_INVALID_OPERATION_MESSAGE);

            object value = item.GetPropertyValue(this.Name);

            //Treat DateTimeOffset properties as DateTimes to work around a problem where both the Date and
            //Time parts of a DateTimeOffset were rendered. The problem is that the Datagrid sets an internal
            //FormatCulture based on the type of the property. Since DateTimeOffset maps to DateTimePattern.None
            //it is impossible to tell which part of the value is intended to be shown so we show both Date
            //and Time
            if (value is DateTimeOffset)
                return ((DateTimeOffset)value).DateTime;

            return value;
        }

        public override void ResetValue(object component)
        {             
        }

        /// <summary>
        /// The read-only check comes first, so a read-only descriptor throws even for a component
        /// of the wrong type.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            if (this.IsReadOnly)
                throw new InvalidOperationException("Property is read only and cannot be modified!");
            DynamicDataItem item = (component as DynamicDataItem);
            if (item == null)
                throw new InvalidOperationException(s_INVALID_OPERATION_MESSAGE);

            item.SetPropertyValue(this.Name, value);
        }

        /// <summary>
        /// Only writable properties report a value to serialize.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return !this.IsReadOnly;
        }

        internal int PropertyID
        {
            get { return _propID; }
        }
    }
}
