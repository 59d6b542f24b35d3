using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Reflection;
using Synetors.Windows.Controls;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Base class for a property generator - an object that is responsible for generating child properties for a parent.
    /// </summary>
    /// <seealso cref="TypeDescriptorPropertyGenerator"/>
    /// <seealso cref="ReflectionPropertyGenerator"/>
    /// <seealso cref="PropertyGenerationOptions"/>
    public abstract class PropertyGeneratorBase : DependencyObject
    {
        #region Base Class Overrides

        #region GenerateProperties
        /// <summary>
        /// Called to retrieve information about the child properties for a parent object.
        /// </summary>
        /// <param name="forObject">The parent object for which to retrieve information about its properties.</param>
        /// <param name="generationOptions">Object that indicates whether certain kinds of properties should be included in the generation process.</param>
        /// <param name="forPropertyItem">The parent PropertyGridPropertyItem for which properties will be generated.</param>
        public abstract List<PropertyGridPropertyItem> GenerateProperties(object forObject, PropertyGenerationOptions generationOptions, PropertyGridPropertyItem forPropertyItem);

        #endregion

        #endregion
    
        #region Public Properties

        #region GeneratedPropertyFilter                                         [DP]
		/// <summary>
        /// Dependency Property used with GeneratedPropertyFilter property.
		/// <seealso cref="GeneratedPropertyFilter"/>
		/// </summary>
		public static readonly DependencyProperty GeneratedPropertyFilterProperty = DependencyPropertyUtilities.Register("GeneratedPropertyFilter", typeof(Synetors.Windows.Controls.ICondition), typeof(PropertyGeneratorBase), DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(OnGeneratedPropertyFilterPropertyChanged)));
		
		private static void OnGeneratedPropertyFilterPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
        /// Filter condition to evaluate what properties should be generated
		/// </summary>
		/// <seealso cref="GeneratedPropertyFilterProperty"/>
		public Synetors.Windows.Controls.ICondition GeneratedPropertyFilter
		{
			get
			{
				return this.GetValue(PropertyGeneratorBase.GeneratedPropertyFilterProperty) as Synetors.Windows.Controls.ICondition;
			}
			set
			{
				this.SetValue(PropertyGeneratorBase.GeneratedPropertyFilterProperty, value);
			}
		}
		#endregion //GeneratedPropertyFilter
    
        #endregion //Public Properties

        #region Protected Methods
        #region GetShouldItemBeFilteredOut
        /// <summary>
        /// Evaluates whether an item should be filtered out while processing what members of the parent to
        /// create item objects for.  This uses the <see cref="GeneratedPropertyFilter"/>.  If no filter
        /// is set then this will return false.
        /// </summary>
        /// <param name="item">The item to evaluate</param>
        /// <returns>True if the item does not match the filter condition denoting that it should be filtered out</returns>
        /// <seealso cref="TypeDescriptorPropertyGenerator"/>
        protected bool GetShouldItemBeFilteredOut(PropertyGridItem item)
        {
            Synetors.Windows.Controls.ICondition filter = this.GeneratedPropertyFilter;

            if (filter == null)
                return false;

            // Items for which the evaluator has no value, such as a PropertyName test on a
            // category, are never filtered out here.
            return item.GetIfItemMatchesCondition(filter) == false;
        }
        #endregion //GetShouldItemBeFilteredOut
        #endregion

        #region Internal

        #region GeneratePropertyItemsUsingPropertyDescriptors
        internal List<PropertyGridPropertyItem> GeneratePropertyItemsUsingPropertyDescriptors(PropertyDescriptorCollection propDescriptors, object sourceObject,
            PropertyGenerationOptions generationOptions, PropertyGridPropertyItem propertyItem, ICondition itemFilter,
            bool isTypeConverterCustomProperty)
        {
            // Capacity of 100 is an initial allocation, not a limit.
            List<PropertyGridPropertyItem> propertiesCreated = new List<PropertyGridPropertyItem>(100);

            foreach (PropertyDescriptor propertyInfo in propDescriptors)
            {
                // Browsable(false) descriptors are skipped before an item is even created.
                if (propertyInfo.IsBrowsable == false)
                    continue;

                PropertyGridPropertyItem item = PropertyGridPropertyItem.FromPropertyDescriptor(
                    propertyInfo,
                    sourceObject,
                    isTypeConverterCustomProperty);

                // See if we should filter out the current item to determine if it matches the
                // value in the Filter
                if (itemFilter != null)
                {
                    // Filtering runs before the attached and read-only checks. Items that fail the
                    // filter are dropped whatever the options say.
                    item.ApplyFilterCondition(itemFilter);

                    if (item.IsFilteredOut)
                        continue;
                }

                // The options default to false, so attached and read-only properties are excluded
                // unless turned on.
                if (generationOptions.IncludeAttachedProperties == false && item.IsAttachedProperty == true)
                    continue;

                if (generationOptions.IncludeReadOnlyProperties == false && item.IsReadOnly == true)
                    continue;

                propertiesCreated.Add(item);
            }

            return propertiesCreated;
        } 
        #endregion //GeneratePropertyItemsUsingPropertyDescriptors

        #endregion //Internal
    }

    /// <summary>
    /// This property generator obtains the properties to be generated using the type descriptor of the parent.
    /// </summary>
    /// <seealso cref="PropertyGeneratorBase.GenerateProperties"/>
    /// <seealso cref="ReflectionPropertyGenerator"/>
    public class TypeDescriptorPropertyGenerator : PropertyGeneratorBase
    {
        #region GenerateProperties

        /// <summary>
        /// Creates the child properties by retrieving the property type descriptors of the object.
        /// </summary>
        /// <param name="forObject">The object whose properties should be retrieved.</param>
        /// <param name="generationOptions">The options specifying the set of properties which should be included.</param>
        /// <param name="forPropertyItem">The item for which we are obtaining properties.</param>
        /// <returns>A <see cref="List&lt;PropertyGridPropertyItem&gt;"/> which contains the properties to be added as PropertyItems.</returns>
        public override List<PropertyGridPropertyItem> GenerateProperties(object forObject, PropertyGenerationOptions generationOptions,
            PropertyGridPropertyItem forPropertyItem)
        {
            return this.GetPropertyItemsUsingTypeDescriptor(forObject, generationOptions, forPropertyItem);
        }
        #endregion //GenerateProperties

        #region Private Methods
        #region GetPropertyItemsUsingTypeDescriptor
        /// <summary>
        /// Creates the child properties by retrieving the property type descriptors of the object.
        /// </summary>
        /// <param name="obj">The object whose properties should be retrieved.</param>
        /// <param name="generationOptions">The options specifying the set of properties which should be included.</param>
        /// <param name="propertyItem">The parent property item.</param>
        /// <returns>A <see cref="List&lt;PropertyGridPropertyItem&gt;"/> which contains the properties to be added as PropertyItems.</returns>
        private List<PropertyGridPropertyItem> GetPropertyItemsUsingTypeDescriptor(object obj, PropertyGenerationOptions generationOptions, PropertyGridPropertyItem propertyItem)
        {
            bool isTypeConverterCustomProperty = false;
            PropertyDescriptorCollection propCollection = null;

            TypeConverter converter = null;

            if (propertyItem != null)
            {
                // The Converter on the PropertyGridPropertyItem may have been set via XAML, so we 
                // should use that instead of querying the converter via the PropertyObject's TypeDescriptor.
                //
                converter = propertyItem.Converter;
                // A converter that reports no property support is ignored, and the object's own
                // descriptors are used instead.
                if (converter != null)
                {
                    if (converter.GetPropertiesSupported())
                    {
                        propCollection = converter.GetProperties(obj);
                        // Marks the resulting items as coming from the converter, not from the
                        // object's descriptors.
                        isTypeConverterCustomProperty = true;
                    }
                }                
            }

            if (propCollection == null)
                propCollection = PropertyGridUtilities.GetPropertyDescriptors(obj);
                
            // No descriptors gives an empty list, never null.
            if (propCollection == null)
                return new List<PropertyGridPropertyItem>(100);

            ICondition filter = this.GeneratedPropertyFilter;

            List<PropertyGridPropertyItem> propertiesCreated = this.GeneratePropertyItemsUsingPropertyDescriptors(propCollection, obj,
                generationOptions, propertyItem, filter, isTypeConverterCustomProperty);

            return propertiesCreated;
        }
        #endregion //GetPropertyItemsUsingTypeDescriptor
        #endregion
    }

    /// <summary>
    /// This property generator obtains the properties to be generated using reflection on the parent.
    /// </summary>
    /// <seealso cref="PropertyGeneratorBase.GenerateProperties"/>
    /// <seealso cref="TypeDescriptorPropertyGenerator"/>
    public class ReflectionPropertyGenerator : PropertyGeneratorBase
    {
        #region GenerateProperties
        /// <summary>
        /// Creates the child properties by retrieving the properties for a type using reflection.
        /// </summary>
        /// <param name="forObject">The object whose properties should be retrieved.</param>
        /// <param name="generationOptions">The options specifying the set of properties which should be included.</param>
        /// <param name="forPropertyItem">The item for which we are obtaining properties.</param>
        /// <returns>A <see cref="List&lt;PropertyGridPropertyItem&gt;"/> which contains the properties to be added as PropertyItems.</returns>
        public override List<PropertyGridPropertyItem> GenerateProperties(object forObject, PropertyGenerationOptions generationOptions, 
            PropertyGridPropertyItem forPropertyItem)
        {
            return this.GetPropertyItemsUsingReflection(forObject, generationOptions, forPropertyItem);
        }
        #endregion //GenerateProperties

        #region Private Methods
        #region GetPropertyItemsUsingReflection
        /// <summary>
        /// Creates the child properties by retrieving the properties for a type using reflection.
        /// </summary>
        /// <param name="obj">The object whose properties should be retrieved.</param>
        /// <param name="generationOptions">The options specifying the set of properties which should be included.</param>
        /// <param name="propertyItem">The parent property item.</param>
        /// <returns>A <see cref="List&lt;PropertyGridPropertyItem&gt;"/> which contains the properties to be added as PropertyItems.</returns>
        private List<PropertyGridPropertyItem> GetPropertyItemsUsingReflection(object obj, PropertyGenerationOptions generationOptions, PropertyGridPropertyItem propertyItem)
        {
            // The Converter on the PropertyGridPropertyItem may have been set via XAML, so we 
            // should use that instead of querying the converter via the PropertyObject's TypeDescriptor.
            //
            TypeConverter converter = null;            
            if (propertyItem != null)
            {
                converter = propertyItem.Converter;

                // Converter-supplied descriptors go through the descriptor path. That path also
                // applies the attached-property option, which the reflection loop below does not.
                if (converter != null && converter.GetPropertiesSupported())
                {
                    return GeneratePropertyItemsUsingPropertyDescriptors(converter.GetProperties(obj), obj, 
                        generationOptions, propertyItem, this.GeneratedPropertyFilter, true);
                }
            }

            PropertyInfo[] memberInfo = PropertyGridUtilities.GetPropertyInfoArray(obj);

            List<PropertyGridPropertyItem> propertiesCreated = new List<PropertyGridPropertyItem>(100);

            ICondition filter = this.GeneratedPropertyFilter;

            // Reflection items are never checked against IncludeAttachedProperties. Only the
            // browsable, indexer, filter and read-only rules apply.
            foreach (PropertyInfo pi in memberInfo)
            {
                if (pi.IsBrowsableAttributeValue() == false)
                    continue;

                // Some type descriptors show the index parameters as read-write properties.
                if (0 < pi.GetIndexParameters().Length)
                    continue;

                PropertyGridPropertyItem item = PropertyGridPropertyItem.FromPropertyInfo(pi, obj);

                // See if we should filter out the current item to determine if it matches the
                // value in the Filter
                if (filter != null)
                {
                    item.ApplyFilterCondition(filter);

                    if (item.IsFilteredOut)
                        continue;
                }

                if (generationOptions.IncludeReadOnlyProperties == false && item.IsReadOnly)
                    continue;

                propertiesCreated.Add(item);
            }

            return propertiesCreated;
        }
		#endregion GetPropertyItemsUsingReflection
        #endregion
    }

    #region PropertyGenerationOptions
    /// <summary>
    /// A simple options object which contains whether certain property types should be included in the property generation process.
    /// </summary>
    /// <seealso cref="TypeDescriptorPropertyGenerator"/>
    /// <seealso cref="ReflectionPropertyGenerator"/>
    public class PropertyGenerationOptions
    {
        #region Constructor
        /// <summary>
        /// Initializes a <see cref="PropertyGenerationOptions"/>
        /// </summary>
        public PropertyGenerationOptions()
        {
        }
        #endregion //Constructor

        #region Public Properties

        #region IncludeAttachedProperties

        /// <summary>
        /// Indicates whether attached properties should be included while generating properties
        /// </summary>
        public bool IncludeAttachedProperties { get; set; }

        #endregion //IncludeAttachedProperties

        #region IncludeReadOnlyProperties

        /// <summary>
        /// Indicates whether read-only properties should be included while generating properties
        /// </summary>
        public bool IncludeReadOnlyProperties { get; set; }

        #endregion //IncludeReadOnlyProperties

        #endregion //Public Properties
    }
    #endregion //PropertyGenerationOptions
}
