/*
 * Reads and writes a binary ActiveX part as an opaque byte array and never parses its content.
 * Load copies the whole part stream into a byte[] and returns it to the caller. Save writes the
 * byte[] found on the manager's context stack, so the caller must have pushed the bytes before the
 * part is saved.
 */
using System.IO;
using Synetors.Documents.Excel.Serialization.Excel2007.CompatibilityElements;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedContentTypes
{
    internal class ActiveXPart : ContentTypeBase
    {
        #region Constants
		
	#region ContentTypeValue

	public const string ContentTypeValue = "application/vnd.ms-office.activeX";

	#endregion // ContentTypeValue
		
	#region BasePartName

	public const string BasePartName = "/xl/activeX.bin";

	#endregion // BasePartName

	#region RelationshipTypeValue

	private const string RelationshipTypeValue = "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";

	#endregion // RelationshipTypeValue

	#region RelationshipTypeValueStrict

	/// <summary>
	/// The strict relationship type is the same URI as the transitional one, so both conformance
	/// modes produce an identical relationship.
	/// </summary>
	private const string RelationshipTypeValueStrict = "http://schemas.microsoft.com/office/2006/relationships/activeXControlBinary";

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
	    // The full stream is copied, so a part of N bytes loads as an array of length N.
	    return Utilities.StreamToArray( contentTypeStream );
	}

	#endregion // Load

	#region Save

	public override void Save( Excel2007WorkbookSerializationManager manager, System.IO.Stream contentTypeStream )
	{
	    byte [ ] data = manager.ContextStack.Get<byte [ ]>( );
	    // With no byte array on the context stack, nothing is written and the part stream stays
	    // empty.
	    if ( data == null )
		return;

	    contentTypeStream.Write( data, 0, data.Length );
	}

	#endregion // Save
    }
}
