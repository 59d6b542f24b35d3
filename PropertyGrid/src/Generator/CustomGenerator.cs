using System.Collections.Generic;
using System.Reflection;
using Synetors.Controls.Editors;
using PropertyGrid.ViewModel;

namespace PropertyGrid.Generator
{
    /// <summary>
    /// Builds the grid's rows through the TypeDescriptor path, so the custom GetProperties results
    /// are what appear in the inspector.
    /// </summary>
    public class CustomGenerator : TypeDescriptorPropertyGenerator
    {
        
        /// <summary>
        /// The field used to store the property descriptor for the property.
        /// </summary>
        private readonly FieldInfo _propertyDescriptor;

        /// <summary>
        /// The field used to store the source object for the property.
        /// </summary>
        private readonly FieldInfo _sourceObject;

        /// <summary>
        /// The property name of the source field.
        /// </summary>
        private readonly PropertyInfo _propertyName;

        /// <summary>
        /// The property path used for binding.
        /// </summary>
        private readonly PropertyInfo _pathName;


        /// <summary>
        /// Initializes a new instance of the <see cref="CustomGenerator"/> class.
        /// </summary>
        public CustomGenerator()
            : base()
        {
            // Reads the grid item's non-public members by name through reflection. GetField and
            // GetProperty return null when no member has that name, so each field may be null.
            this._propertyDescriptor = typeof(PropertyGridPropertyItem)
                .GetField("_propertyDescriptor", BindingFlags.NonPublic | BindingFlags.Instance);

            this._sourceObject = typeof(PropertyGridPropertyItem)
                .GetField("_sourceObject", BindingFlags.NonPublic | BindingFlags.Instance);

            this._propertyName = typeof(PropertyGridPropertyItem)
                .GetProperty("PropertyName", BindingFlags.Public | BindingFlags.Instance);

            // PropertyPathForBinding is looked up as non-public, unlike PropertyName, which is
            // public.
            this._pathName = typeof(PropertyGridPropertyItem)
                .GetProperty("PropertyPathForBinding", BindingFlags.NonPublic | BindingFlags.Instance);
        }


        /// <summary>
        /// Generates the properties for the specified object. This is the main method of this layer. All 
        /// default properties will be generated for the object.
        /// </summary>
        /// <param name="forObject">The object to generate the properties for.</param>
        /// <param name="generationOptions">The options to use while generating the properties.</param>
        /// <param name="forPropertyItem">The property item parent.</param>
        /// <returns>A collection of properties.</returns>
        public override List<PropertyGridPropertyItem> GenerateProperties(object forObject, PropertyGenerationOptions generationOptions, PropertyGridPropertyItem forPropertyItem)
        {
            // Gives the base class's result back unchanged, so the item list it returns is used as
            // is.
            return base.GenerateProperties(forObject, generationOptions, forPropertyItem);
        }
    }

}
