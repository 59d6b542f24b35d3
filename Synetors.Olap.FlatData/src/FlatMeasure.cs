/*
 * A measure read from one property of the source row objects. A getter built from the PropertyInfo
 * by ReflectionHelper reads the DataObject of each DataRowMetadata, and the aggregator type
 * decides whether the measure is compound.
 */
using System;
using Synetors.Olap.Data;
using System.Reflection;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Core;

namespace Synetors.Olap.FlatData
{
    public class FlatMeasure : Measure, IAggregateable
    { 
        public FlatMeasure(PropertyInfo propertyInfo, 
                           string name, 
                           string uniqueName, 
                           string caption, 
                           string description, 
                           string groupName, 
                           AggregatorType aggregatorType, 
                           IAggregator aggregator)
            : base(name, uniqueName, caption, description, groupName, aggregatorType)
        {
            this.Aggregator = aggregator;
            this.DisplayFormat = string.Empty;
            // Without a PropertyInfo no getter is built, and GetValue returns null for every
            // instance.
            if (propertyInfo != null)
            {
                this.PropertyInfo = propertyInfo;
                this.GetValueFromInstance = ReflectionHelper.CreatePropertyGetMethod(propertyInfo);
            }
        }

        #region Properties
        public string DisplayFormat { get; set; }
        public PropertyInfo PropertyInfo { get; private set; }

        public bool IsCompoundMeasure
        {
            get
            {
                return this.Aggregator is ICompoundAggregator;
            }
        }

        public IAggregator Aggregator { get; set; }


        private Func<object, object> GetValueFromInstance { get; set; }
        #endregion Properties

        public object GetValue(object instance)
        {
            if (this.GetValueFromInstance == null)
            {
                return null;
            }

            // The instance must be a DataRowMetadata, or the cast throws. The getter reads its
            // DataObject, not the metadata itself.
            return this.GetValueFromInstance(((DataRowMetadata)instance).DataObject);
        }
    }
}
