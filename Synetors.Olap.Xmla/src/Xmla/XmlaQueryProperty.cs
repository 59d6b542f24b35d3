namespace Synetors.Olap.Xmla
{
    using System;
    /// <summary>
    /// XmlaQueryProperty class represents a yukon query property.
    /// </summary>
    public class XmlaQueryProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaQueryProperty"/> class.
        /// </summary>
        public XmlaQueryProperty()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaQueryProperty"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        public XmlaQueryProperty(string name, string value)
        {
            // The name becomes an XML element name when the request is built, so it must be a
            // valid XML name.
            this.PropertyName = name;
            this.Value = value;
        }

        /// <summary>
        /// Sets or gets the PropertyName.
        /// </summary>
        public string PropertyName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Used for display, for example Format = Tabular.
            return this.PropertyName + " = " + this.Value;
        }
    }
}
