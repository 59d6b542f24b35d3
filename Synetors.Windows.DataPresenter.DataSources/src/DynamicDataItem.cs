using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Synetors.Controls.DataSource;
using Synetors.Collections;
using Synetors.Windows.DataSources;

namespace Synetors.Windows.DataPresenter.DataSources
{
    /// <summary>
    /// Row exposed to the grid whose properties come from the shared context's schema, served
    /// through the type description provider instead of reflection.
    /// </summary>
    [TypeDescriptionProvider(typeof(DynamicDataItemTypeDescriptionProvider))]
    public class DynamicDataItem : INotifyPropertyChanged, IDynamicDataItem, ISparseArrayItem
    {
        private DynamicDataItemContext _context;        //Provides the property descriptors of the schema this item belongs to.
        private object[] _originalPropertyValues;           //Store the values of the underlying item's properties.
        private Dictionary<int, object> _modifiedPropertyValues;    //Values that were set or updated after the original values were stored.
        private object _sparseArrayOwnerData;

        /// <summary>
        /// A null dictionary makes a placeholder whose IsDataAvailable stays false until
        /// InitializeOriginalPropertyValues supplies the values.
        /// </summary>
        internal DynamicDataItem(DynamicDataItemContext context, IDictionary<string, object> underlyingDataItem) 
        {
            this._context = context;

            if (underlyingDataItem != null)
            {
                var unpackedUnderlyingItem = UnpackAndValidateUnderlyingDataItem(underlyingDataItem);
                if (unpackedUnderlyingItem != null)
                    _originalPropertyValues = unpackedUnderlyingItem.Item1;
            }
            _modifiedPropertyValues = new Dictionary<int, object>(_context.PropertyDescriptors.Count);
        }

        internal DynamicDataItemContext Context
        {
            get { return _context; }
        }

        /// <summary>
        /// False for a placeholder, in which case reads return null and SetPropertyValue returns
        /// false without storing anything.
        /// </summary>
        public bool IsDataAvailable
        {
            get 
            {
                return _originalPropertyValues != null; 
            }
        }

        internal object GetPropertyValue(string propertyName)
        {
            if (!this.IsDataAvailable)
            {
                return null;
            }

            int index = _context.GetPropertyDescriptorOrdinalPositionFromPropertyName(propertyName);
            return this.GetResolvedPropertyValue(index);
        }

        /// <summary>
        /// Fills a placeholder once: it returns false if values already exist or none or only some are given.
        /// The empty property name in the change event tells bindings that every property may have
        /// changed.
        /// </summary>
        internal bool InitializeOriginalPropertyValues(IDictionary<string, object> underlyingDataItem)
        {
            if (_originalPropertyValues != null)
                return false;

            if (underlyingDataItem == null)
                return false;

            var unpackedUnderlyingItem = UnpackAndValidateUnderlyingDataItem(underlyingDataItem);
            if (unpackedUnderlyingItem == null)
                return false;

            _originalPropertyValues = unpackedUnderlyingItem.Item1;
            RaisePropertyChanged(string.Empty);
            return true;
        }

        /// <summary>
        /// The value is stored as an override and the original array is left as loaded, so the last
        /// value set wins on later reads.
        /// </summary>
        internal bool SetPropertyValue(string propertyName, object value)
        {
            if (!this.IsDataAvailable)
            {
                return false;
            }

            int propertyIndex = _context.GetPropertyDescriptorOrdinalPositionFromPropertyName(propertyName);
            if (_modifiedPropertyValues.ContainsKey(propertyIndex))
                _modifiedPropertyValues[propertyIndex] = value;
            else
                _modifiedPropertyValues.Add(propertyIndex, value);

            //We want to explicitly raise this event just in case the underlying item's property value is the same
            //as what the consumer is trying to set it to with this new value.  If we don't raise it it won't 
            //know this thing actually changed.
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Returns false when the dictionary is null or does not supply every schema property.
        /// Values that differ from the originals are recorded as overrides and raised by name, and
        /// the original array keeps its loaded values.
        /// </summary>
        internal bool UpdatePropertyValues(IDictionary<string, object> underlyingDataItem)
        {
            var unpackedUnderlyingItemResults = UnpackAndValidateUnderlyingDataItem(underlyingDataItem);
            if (unpackedUnderlyingItemResults == null)
            {
                return false;
            }

            object[] newUnderlyingPropertyValues = unpackedUnderlyingItemResults.Item1;
            if (newUnderlyingPropertyValues == null)
            {
                return false;
            }

            string[] unpackedUnderlyingPropertyNames = unpackedUnderlyingItemResults.Item2;
            for (int i = 0; i < newUnderlyingPropertyValues.Length; i++)
            {
                var newVal = newUnderlyingPropertyValues[i];
                if (newVal != _originalPropertyValues[i])
                {
                    if (_modifiedPropertyValues.ContainsKey(i))
                        _modifiedPropertyValues[i] = newVal;
                    else
                        _modifiedPropertyValues.Add(i, newVal);

                    this.RaisePropertyChanged(unpackedUnderlyingPropertyNames[i]);
                }
            }
            return true;
        }

        /// <summary>
        /// Overrides take precedence over the values the item was loaded with.
        /// </summary>
        private object GetResolvedPropertyValue(int propertyIndex)
        {
            if (_modifiedPropertyValues.ContainsKey(propertyIndex))
                return _modifiedPropertyValues[propertyIndex];

            return _originalPropertyValues[propertyIndex];
        }

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //Generates an ordered-by-position array of property values from the input dictionary.
        //Returns null if the dictionary isn't really ours or isn't valid somehow.
        private Tuple<object[], string[]> UnpackAndValidateUnderlyingDataItem(IDictionary<string, object> underlyingDataItem)
        {
            if (underlyingDataItem == null)
            {
                return null;
            }

            var context = this._context;
            var propDescs = context.PropertyDescriptors;
            int propCount = propDescs.Count;
            object[] props = new object[propCount];
            string[] propNames = new string[propCount];
            int addedCount = 0;
            // Example: with a three-property schema, a dictionary holding those three plus an
            // extra key is accepted, because the unknown key gets -1 and is skipped. A dictionary
            // holding only two of them is rejected.
            foreach (var item in underlyingDataItem)
            {
                int propIndex = context.GetPropertyDescriptorOrdinalPositionFromPropertyName(item.Key);
                if (-1 != propIndex && propIndex < propCount)
                {
                    props[propIndex] = item.Value;
                    propNames[propIndex] = item.Key;
                    addedCount++;
                }
            }
            // Every descriptor must be filled; a partial row is rejected as a whole rather than
            // left with null gaps.
            if (addedCount == propCount)
            {
                return new Tuple<object[], string[]>(props, propNames);
            }

            return null;
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ISparseArrayItem
        /// <summary>
        /// Slot for the sparse array's own bookkeeping; the item itself never reads it.
        /// </summary>
        object ISparseArrayItem.GetOwnerData(SparseArray context)
        {
            return _sparseArrayOwnerData;
        }

        void ISparseArrayItem.SetOwnerData(object ownerData, SparseArray context)
        {
            _sparseArrayOwnerData = ownerData;
        }
        #endregion  
    }
}
