/*
 * Reads and writes the VML office lock element, which carries ext, shapetype and rotation
 * attributes for a legacy shape or shape type. Load creates a LegacyShapeLockData, attaches it to
 * whichever owner is on the context stack and fills it from the attributes. Save reads a
 * LegacyShapeLockData from the stack and writes the same three attributes back. Load does not push
 * the lock data, so whatever calls Save must have put it on the stack.
 */
namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
    internal class LockLegacyElement : XmlElementBase
    {
        #region Constants
                	
	#region LocalName

	public const string LocalName = "lock";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "urn:schemas-microsoft-com:office:office/lock";

	#endregion // QualifiedName

        #region ExtAttributeName

        /// <summary>
        /// The ext attribute is matched by its VML-namespace-qualified name, while shapetype and
        /// rotation are matched by their bare names.
        /// </summary>
        private const string ExtAttributeName = "urn:schemas-microsoft-com:vml/ext";

        #endregion // ExtAttributeName

        #region RotationAttributeName

        private const string RotationAttributeName = "rotation";

        #endregion // RotationAttributeName

        #region ShapeTypeAttributeName

        private const string ShapeTypeAttributeName = "shapetype";

        #endregion // ShapeTypeAttributeName

        #endregion // Constants

        #region Methods

        #region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
            LegacyShapeLockData lockData = new LegacyShapeLockData( );

            LegacyShapeTypeData shapeTypeData = manager.ContextStack.Get<LegacyShapeTypeData>();
            LegacyShapeData shapeData = manager.ContextStack.Get<LegacyShapeData>( );

            // A shape type takes priority: if a LegacyShapeTypeData and a LegacyShapeData are both
            // on the stack, the lock goes to the shape type. With neither, the method returns
            // before any attribute is read.
            if ( shapeTypeData != null )
                shapeTypeData.LockElement = lockData;
            else if ( shapeData != null )
                shapeData.LockElement = lockData;
            else
                return;

            string qName;
            // Attributes not named below are ignored. A repeated attribute overwrites the earlier
            // value, because each case assigns directly.
            foreach ( ExcelXmlAttribute attribute in element.Attributes )
            {
                qName = XmlElementBase.GetQualifiedAttributeName( attribute );
                switch ( qName )
                {
                    case ExtAttributeName:
                        lockData.Ext = attribute.Value;
                        break;
                    case ShapeTypeAttributeName:
                        lockData.ShapeType = attribute.Value;
                        break;
                    case RotationAttributeName:
                        lockData.Rotation = attribute.Value;
                        break;
                }
            }
	}

	#endregion // Load
	
	#region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
	    LegacyShapeLockData shapeData = manager.ContextStack.Get<LegacyShapeLockData>( );
            if ( shapeData == null )
                return;

            // All three attributes are passed to AddAttribute in the order ext, shapetype,
            // rotation, whatever their values.
            string val = shapeData.Ext;
            XmlElementBase.AddAttribute( element, ExtAttributeName, val );

            val = shapeData.ShapeType;
            XmlElementBase.AddAttribute( element, ShapeTypeAttributeName, val );

            val = shapeData.Rotation;
            XmlElementBase.AddAttribute( element, RotationAttributeName, val );
	}

	#endregion Save

        #endregion // Methods
    }
}
