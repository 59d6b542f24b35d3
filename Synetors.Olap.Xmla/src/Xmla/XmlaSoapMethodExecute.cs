namespace Synetors.Olap.Xmla
{
    using System.Xml.Linq;
    /// <summary>
    /// XmlaSoapMethodExecute builds a XMLA execute method request.
    /// </summary>
    public class XmlaSoapMethodExecute : XmlaSoapMethod
    {
        private const string MethodName = "Execute";
        private const string CommandConstant = "Command";
        private const string StatementConstant = "Statement";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlaSoapMethodExecute"/> class.
        /// </summary>
        /// <param name="statement">The statement.</param>
        public XmlaSoapMethodExecute(string statement)
        {
            // The statement is sent as element text, so LINQ to XML escapes characters such as
            // less-than signs on output.
            this.Statement = statement;
        }

        #endregion Constructors
        #region Public Members

        #region Properties

        #region Name

        /// <summary>
        /// Gets the method name.
        /// </summary>
        public override string Name
        {
            get { return MethodName; }
        }

        #endregion //Name
        #region Statement

        /// <summary>
        /// Gets the statement string.
        /// </summary>
        public string Statement { get; private set; }

        #endregion //Statement

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Creates an xml representation of the Execute method parameters.
        /// </summary>
        /// <param name="headerNamespace">Headers namespace</param>
        public override void Construct(XNamespace headerNamespace)
        {
            XNamespace xmlaNamespace = XNamespace.Get("urn:schemas-microsoft-com:xml-analysis");

            XElement xmlaCommand = new XElement(XName.Get(CommandConstant, xmlaNamespace.NamespaceName));          
            XElement xmlaStatement = new XElement(XName.Get(StatementConstant, xmlaNamespace.NamespaceName));
            xmlaStatement.Value = this.Statement;
            xmlaCommand.Add(xmlaStatement);

            XElement properties = new XElement(XName.Get(PropertiesConstant, "urn:schemas-microsoft-com:xml-analysis"));
            XElement propertyList = new XElement(XName.Get(PropertyListConstant, properties.Name.Namespace.NamespaceName));
            properties.Add(propertyList);

            foreach (XmlaQueryProperty p in this.Properties)
            {
                propertyList.Add(new XElement(XName.Get(p.PropertyName, "urn:schemas-microsoft-com:xml-analysis"), p.Value));
            }

            // Execute sends only Command and Properties; Command wraps the Statement element.
            this.ParametersList.Add(xmlaCommand);
            this.ParametersList.Add(properties);
        }

        #endregion //Methods
        #endregion //Public Members
    }
}
