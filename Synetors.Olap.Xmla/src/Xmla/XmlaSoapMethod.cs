namespace Synetors.Olap.Xmla
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Xml.Linq;

    /// <summary>
    /// The abstract XmlaMethod class.
    /// </summary>
    public abstract class XmlaSoapMethod : IXmlaSoapMethod
    {
        #region Protected Members

        protected const string PropertiesConstant = "Properties";
        protected const string PropertyListConstant = "PropertyList";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaSoapMethod"/> class.
        /// </summary>
        protected XmlaSoapMethod()
        {
            // The editable lists stay private and only read-only wrappers over them are exposed,
            // so subclasses fill them during Construct while callers only read.
            this._parametersList = new List<XElement>();
            this._headersList = new List<XElement>();

            // These wrappers are live views, so items that Construct adds later appear in
            // Parameters and Headers without being rebuilt.
            this._parameters = new ReadOnlyCollection<XElement>(this._parametersList);
            this._headers = new ReadOnlyCollection<XElement>(this._headersList);
            this._properties = new XmlaPropertiesCollection();
        }

        #endregion //Constructors
        #endregion //Protected Members

        #region Member Variables

        private ReadOnlyCollection<XElement> _parameters;
        private ReadOnlyCollection<XElement> _headers;

        private IList<XElement> _parametersList;
        private IList<XElement> _headersList;

        private XmlaPropertiesCollection _properties;
        #endregion //Member Variables
        #region Public Members

        #region Methods

        #region Public

        #region Construct

        /// <summary>
        /// Gets all the <see cref="XmlaSoapMethod"/> required parameters in xml format.
        /// </summary>
        /// <param name="headerNamespace">Headers namespace</param>
        public abstract void Construct(XNamespace headerNamespace);

        #endregion //Construct
        #endregion //Public

        #region Protected

        #region MergeProperties

        /// <summary>
        /// Merges the given custom xmla properties with the existing ones.
        /// </summary>
        /// <param name="properties">The properties.</param>
        public void MergeProperties(XmlaPropertiesCollection properties)
        {
            // A null collection is a no-op, so callers need not check before merging.
            if (properties == null)
            {
                return;
            }

            foreach (XmlaQueryProperty property in properties)
            {
                XmlaQueryProperty existingValue;

                // A property with a known name only has its value overwritten, keeping its place
                // in the order; for example, merging Format=Tabular onto Format=Multidimensional
                // leaves a single Format entry.
                if (this.Properties.TryGetValue(property.PropertyName, out existingValue))
                {
                    existingValue.Value = property.Value;
                }
                else
                {
                    // New properties are added by reference, so later changes to the source object
                    // also show up here.
                    this.Properties.Add(property);
                }
            }
        }
        #endregion //MergeProperties

        #endregion //Protected

        #endregion //Methods
        #region Properties

        #region Properties

        /// <summary>
        /// Gets all the query properties defined for the request.
        /// </summary>
        public XmlaPropertiesCollection Properties
        {
            get
            {
                return this._properties;
            }
        }


        #endregion Properties
        #region Name

        /// <summary>
        /// Gets the method name.
        /// </summary>
        public abstract string Name
        {
            get;
        }

        #endregion //Name

        #region Parameters

        /// <summary>
        /// Gets all the <see cref="XmlaSoapMethod"/> required parameters in xml format.
        /// </summary>
        /// <value>The parameters.</value>
        public ReadOnlyCollection<XElement> Parameters
        {
            get
            {
                return this._parameters;
            }
        }

        #endregion //Parameters

        #region Headers

        /// <summary>
        /// Gets all the <see cref="XmlaSoapMethod"/> required headers in xml format.
        /// </summary>
        /// <value>The headers.</value>
        public ReadOnlyCollection<XElement> Headers
        {
            get
            {
                return this._headers;
            }
        }

        #endregion //Headers
        #region ParametersList

        #region Protected

        /// <summary>
        /// Gets all the method parameters in a list format.
        /// </summary>
        /// <value>The parameters list.</value>
        protected IList<XElement> ParametersList
        {
            get { return this._parametersList; }
        }

        #endregion //Protected
        #endregion //ParametersList

        #region HeadersList

        #region Protected

        /// <summary>
        /// Gets the headers list.
        /// </summary>
        /// <value>The headers list.</value>
        protected IList<XElement> HeadersList
        {
            get { return this._headersList; }
        }

        #endregion //Protected
        #endregion //HeadersList

        #endregion //Properties

        #endregion Public Members
    }
}
