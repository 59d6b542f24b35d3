namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using System.Windows;

    /// <summary>
    /// class TypeDescriptionPropretyTransformsMultipleSets
    /// </summary>
    class TypeDescriptionPropretyTransformsMultipleSets
    {
        /// <summary>
        /// Initializes a new instance of the TypeDescriptionPropretyTransformsMultipleSets class.
        /// </summary>
        public TypeDescriptionPropretyTransformsMultipleSets()
        {
            // The list starts empty rather than null, so callers can add to Actions straight away.
            this.Actions = new List<TypeDescriptionPropretyTransformsMultipleSetsInfo>();
        }
        /// <summary>
        /// Gets or sets a list `TypeDescriptionPropretyTransformsMultipleSetsInfo`.
        /// </summary>
        public List<TypeDescriptionPropretyTransformsMultipleSetsInfo> Actions { get; set; }
    }
    /// <summary>
    /// class TypeDescriptionPropretyTransformsMultipleSetsInfo
    /// </summary>
    class TypeDescriptionPropretyTransformsMultipleSetsInfo
    {
        /// <summary>
        /// This is the name of the sibling property, such as the FontSize name taken from a
        /// TextStyle name.
        /// </summary>
        public string PropertyName { get; set; }
        public object NewValue { get; set; }
        /// <summary>
        /// This value is produced by the same conversion as NewValue, so the two can be compared
        /// directly.
        /// </summary>
        public object OldValue { get; set; }
    }
}
