/*
 * Loads and saves a control properties part through ControlData, the same way as the ActiveX XML
 * part but with the controlproperties content type. Load hands the stream and content type to
 * ControlData.Load. Save takes the ControlData from the manager's context stack and writes nothing
 * when there is none.
 */
using System.IO;
using Synetors.Documents.Excel.Serialization.Excel2007.CompatibilityElements;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedContentTypes
{
    internal class CtrlPropPart : ContentTypeBase
    {
        #region Constants
		
	#region ContentTypeValue

	public const string ContentTypeValue = "application/vnd.ms-excel.controlproperties+xml";

	#endregion // ContentTypeValue
		
	#region BasePartName

	public const string BasePartName = "/xl/ctrlProp.xml";

	#endregion // BasePartName

	#region RelationshipTypeValue

	private const string RelationshipTypeValue = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";

	#endregion // RelationshipTypeValue

	#region RelationshipTypeValueStrict

	/// <summary>
	/// The transitional and strict relationship types use the same URI here, so RelationshipType
	/// and RelationshipTypeStrict return equal strings.
	/// </summary>
	private const string RelationshipTypeValueStrict = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/ctrlProp";

	#endregion // RelationshipTypeValueStrict

	#endregion // Constants

	#region ContentType

	public override string ContentType
	{
	    get
	    {
		return ContentTypeValue;
	    }
	}

	#endregion // ContentType

	#region RelationshipType

	protected override string RelationshipType
	{
	    get
	    {
		return RelationshipTypeValue;
	    }
	}

	#endregion // RelationshipType

	#region RelationshipTypeStrict

	protected override string RelationshipTypeStrict
	{
	    get
	    {
		return RelationshipTypeValueStrict;
	    }
	}

	#endregion // RelationshipTypeStrict

	#region Load

	public override object Load( Excel2007WorkbookSerializationManager manager, System.IO.Stream contentTypeStream )
	{
	    // The content type passed here is what separates a control properties load from an ActiveX
	    // XML load inside ControlData.Load.
	    return ControlData.Load( manager, contentTypeStream, this.ContentType );
	}

	#endregion // Load

	#region Save

	public override void Save( Excel2007WorkbookSerializationManager manager, System.IO.Stream contentTypeStream )
	{
	    ControlData controlData = manager.ContextStack.Get<ControlData>( );
	    // Without a ControlData on the context stack, the stream is left empty.
	    if ( controlData == null )
		return;

	    controlData.Save( manager, contentTypeStream );
	}

	#endregion // Save
    }
}
