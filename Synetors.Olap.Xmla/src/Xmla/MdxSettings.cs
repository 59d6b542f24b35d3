using System.Collections.Generic;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents a combination of flags which manipulates MDX query.
    /// </summary>
    public class MdxSettings
    {
        /// <summary>
        /// Initializes a new instance of the MdxSettings class.
        /// </summary>
        public MdxSettings()
        {
            // Both axes default to NON EMPTY; every other flag starts as false.
            NonEmptyOnRows = true;
            NonEmptyOnColumns = true;

            // Each list is created only once here and its setter is private, so callers change the
            // contents, never the reference.
            DimensionPropertiesOnRows = new List<string>();
            DimensionPropertiesOnColumns = new List<string>();

            AddDimensionPropertiesOnRows = true;
            AddDimensionPropertiesOnColumns = true;

            // The private method is called rather than the virtual one, so a subclass override
            // never runs during construction.
            ResetToDefaultDimensionPropertiesImpl(DimensionPropertiesOnRows);
            ResetToDefaultDimensionPropertiesImpl(DimensionPropertiesOnColumns);
        }

        /// <summary>
        /// Gets or sets a value indicating whether any instance of <see cref="MdxMemberExpression"/> should be marked as visual total.
        /// </summary>
        /// <value>The flag indicating if MdxMemberExpression has visual total.</value>
        public bool AddVisualTotals { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether calculated members are generated.
        /// </summary>
        /// <value>The flag indicating if calculated members are generated.</value>
        public bool AddCalculatedMembers { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether to add the hierarchize MDX function.
        /// </summary>
        /// <value>The flag indicating if hierarzine should be added.</value>
        public bool AddHierarchize { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether DISTINCT should be added to the rows MDX.
        /// </summary>
        /// <value>The flag indicating if DISTINCT should be added to the rows MDX.</value>
        public bool AddDistinctOnRows { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether DISTINCT should be added to the columns MDX.
        /// </summary>
        /// <value>The flag indicating if DISTINCT should be added to the columns MDX.</value>
        public bool AddDistinctOnColumns { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether NonEmpty MDX function should be added on rows axis.
        /// </summary>
        /// <value>The flag for NonEmpty appears on rows axis.</value>
        public bool NonEmptyOnRows { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether NonEmpty MDX function should be added on columns axis.
        /// </summary>
        /// <value>The flag for NonEmpty appears on columns axis.</value>
        public bool NonEmptyOnColumns { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether dimension properties should be added to the MDX on rows positions.
        /// </summary>
        /// <value>The flag indicating if dimensiton properties should be added to the MDX on rows positions.</value>
        public bool AddDimensionPropertiesOnRows { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether dimension properties should be added to the MDX on columns positions.
        /// </summary>
        /// <value>The flag indicating if dimensiton properties should be added to the MDX on columns positions.</value>
        public bool AddDimensionPropertiesOnColumns { get; set; }

        /// <summary>
        /// Gets the list of dimension properties which should be added to the MDX on rows positions.
        /// </summary>
        /// <value>The list of represents dimension properties.</value>
        public IList<string> DimensionPropertiesOnRows { get; private set; }

        /// <summary>
        /// Gets the list of dimension properties which should be added to the MDX on columns positions.
        /// </summary>
        /// <value>The list of represents dimension properties.</value>
        public IList<string> DimensionPropertiesOnColumns { get; private set; }

        /// <summary>
        /// Clears the given list of dimension properties and adds the default ones.
        /// </summary>
        /// <param name="dimensionProperties">The list of dimension properties which should be cleared and reset to default state.</param>
        public virtual void ResetToDefaultDimensionProperties(IList<string> dimensionProperties)
        {
            ResetToDefaultDimensionPropertiesImpl(dimensionProperties);
        }

        /// <summary>
        /// Always clears the list first, so any custom properties are lost; afterwards the list
        /// holds exactly these two property names.
        /// </summary>
        private void ResetToDefaultDimensionPropertiesImpl(IList<string> dimensionProperties)
        {
            dimensionProperties.Clear();
            dimensionProperties.Add("CHILDREN_CARDINALITY");
            dimensionProperties.Add("PARENT_UNIQUE_NAME");
        }
    }
}
