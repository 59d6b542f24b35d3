/*
 * Handles the XML form of an ActiveX control part and hands both directions to ControlData. Load
 * passes the stream and this part's content type to ControlData.Load and returns whatever it
 * builds. Save looks up a ControlData on the manager's context stack and lets it write itself, and
 * writes nothing when none is present.
 */
using System.IO;
using Synetors.Documents.Excel.Serialization.Excel2007.CompatibilityElements;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedContentTypes
{
    internal class ActiveXXmlPart : ContentTypeBase
    {
        #region Constants
		
	#region ContentTypeValue

	public const string ContentTypeValue = "application/vnd.ms-office.activeX+xml";

	#endregion // ContentTypeValue
		
	#region BasePartName

	public const string BasePartName = "/xl/activeX.xml";

	#endregion // BasePartName

	#region RelationshipTypeValue

	private const string RelationshipTypeValue = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/control";

	#endregion // RelationshipTypeValue

	#region RelationshipTypeValueStrict

	/// <summary>
	/// The strict form uses a different namespace root from the transitional form, so
	/// RelationshipType and RelationshipTypeStrict return distinct URIs here.
	/// </summary>
	private const string RelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/control";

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
	    // ContentType is passed along so the same ControlData.Load serves this part and the
	    // ctrlProp part, which passes its own content type.
	    return ControlData.Load( manager, contentTypeStream, this.ContentType );
	}

	#endregion // Load

	#region Save

	public override void Save( Excel2007WorkbookSerializationManager manager, System.IO.Stream contentTypeStream )
	{
	    ControlData controlData = manager.ContextStack.Get<ControlData>( );
	    // Without a ControlData pushed by the caller, the stream is left untouched.
	    if ( controlData == null )
		return;

	    controlData.Save( manager, contentTypeStream );
	}

	#endregion // Save
    }
}
