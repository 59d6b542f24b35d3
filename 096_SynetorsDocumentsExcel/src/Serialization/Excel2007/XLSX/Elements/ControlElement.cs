/*
 * Links a worksheet control element to its control part and to the shape with the same shape id.
 * On load it resolves the relationship id to a ControlData, marks that data as consumed, finds or
 * creates the UnknownShape for the shapeId in the manager's shared dictionary, attaches the data
 * and pushes the shape. On save it takes the next shape from the ListContext pushed by
 * ControlsElement, creates the control part in the package and writes the relationship id, name
 * and shapeId attributes.
 */
using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.Elements
{
    internal class ControlElement : XLSXElementBase
    {
        #region Constants
		
#region LocalName

	public const string LocalName = "control";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "http://schemas.openxmlformats.org/spreadsheetml/2006/main/control";

	#endregion // QualifiedName

	#region NameAttributeName

	private const string NameAttributeName = "name";

	#endregion // NameAttributeName

	#region ShapeIdAttributeName

	private const string ShapeIdAttributeName = "shapeId";

	#endregion // ShapeIdAttributeName

        #endregion // Constants

        #region Methods
		
        #region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
            string rid = null;
            string name = null;
            uint shapeId = 0;

            string qName;
            ControlData controlData;
            UnknownShape shape;

            // Attributes
            foreach ( ExcelXmlAttribute attribute in element.Attributes )
            {
                qName = XmlElementBase.GetQualifiedAttributeName( attribute );

                switch ( qName )
                {
                    // The transitional and strict relationship-id names are inherited constants,
                    // and both fill rid.
                    case RelationshipIdAttributeName:
                    case RelationshipIdAttributeNameStrict:
                        rid = (string)XmlElementBase.GetAttributeValue( attribute, DataType.String, rid );
                        break;
                    case NameAttributeName:
                        name = (string)XmlElementBase.GetAttributeValue( attribute, DataType.String, name );
                        break;
                    case ShapeIdAttributeName:
                        shapeId = (uint)XmlElementBase.GetAttributeValue( attribute, DataType.UInt, shapeId );
                        break;
                }
            }

            // Without a relationship id nothing is linked and no shape is pushed.
            if ( rid == null )
                return;

	    controlData = manager.GetRelationshipDataFromActivePart( rid ) as ControlData;
            if ( controlData != null )
            {
                // A ControlData already claimed by an earlier control element causes a return, so
                // a part referenced twice is attached only once. A relationship target that is not
                // a ControlData goes on as null.
                if ( controlData.HasBeenConsumed )
                    return;

                controlData.HasBeenConsumed = true;
            }

            // Reusing an entry already in LoadedLegacyShapesByShapeId merges this control with a
            // shape registered earlier under the same id. Otherwise a new shape holding only its
            // id is added. A missing shapeId attribute uses key 0.
            if ( !manager.LoadedLegacyShapesByShapeId.TryGetValue( shapeId, out shape ) )
            {
                shape = new UnknownShape();
                shape.ShapeId = shapeId;
                manager.LoadedLegacyShapesByShapeId.Add( shapeId, shape );
            }

            shape.ControlData2007 = controlData;

	    manager.ContextStack.Push( shape );
	}

	#endregion // Load
	
        #region Save
		
	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
            ListContext< UnknownShape > context = manager.ContextStack.Get<ListContext< UnknownShape > >();
            if ( context == null )
                return;

            // The item is consumed before the null checks, so each control element added by
            // ControlsElement uses up exactly one shape and elements stay in step with shapes even
            // when one is skipped.
            UnknownShape shape = context.ConsumeCurrentItem();
            if ( shape.ControlData2007 == null ||
                 shape.ShapeData2007 == null)
                return;

            string partId;
            // The new part's id comes back through partId and is then written as the relationship
            // id attribute.
            manager.CreatePartInPackage( shape.ControlData2007.ContentType, shape.ControlData2007.PartPath,
                                         shape.ControlData2007, out partId );

	    string val = string.Empty;
            val = XmlElementBase.GetXmlString( partId, DataType.String, null, true /*isRelativeId*/ );
            XmlElementBase.AddAttribute(element, RelationshipIdAttributeName, val);

            val = XmlElementBase.GetXmlString( shape.ShapeData2007.ShapeId, DataType.String, null, false );
            XmlElementBase.AddAttribute( element, NameAttributeName, val );

            val = XmlElementBase.GetXmlString( shape.ShapeId, DataType.UInt, 0u, true /*isRelativeId*/ );
            XmlElementBase.AddAttribute( element, ShapeIdAttributeName, val );
	}
        #endregion // Save

        #endregion // Methods
    }
}
