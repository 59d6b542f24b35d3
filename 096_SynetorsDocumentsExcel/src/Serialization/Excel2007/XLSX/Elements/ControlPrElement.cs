/*
 * Parses the attributes of a spreadsheetml controlPr element, the property block of a control.
 * Each attribute name is qualified, matched against the constants above, and converted through
 * GetAttributeValue with the local's current value passed as the default. So an attribute that is
 * absent leaves the default set before the loop.
 */
using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.Elements
{
    internal class ControlPrElement : XLSXElementBase
    {
        #region Constants
		
#region LocalName

	public const string LocalName = "controlPr";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "http://schemas.openxmlformats.org/spreadsheetml/2006/main/controlPr";

	#endregion // QualifiedName

	#region AltTextAttributeName

	private const string AltTextAttributeName = "altText";

	#endregion // AltTextAttributeName

	#region AutoFillAttributeName

	private const string AutoFillAttributeName = "autoFill";

	#endregion // AutoFillAttributeName

	#region AutoLineAttributeName

	private const string AutoLineAttributeName = "autoLine";

	#endregion // AutoLineAttributeName

	#region AutoPictAttributeName

	private const string AutoPictAttributeName = "autoPict";

	#endregion // AutoPictAttributeName

	#region CfAttributeName

	private const string CfAttributeName = "cf";

	#endregion // CfAttributeName

	#region DefaultSizeAttributeName

	private const string DefaultSizeAttributeName = "defaultSize";

	#endregion // DefaultSizeAttributeName

	#region DisabledAttributeName

	private const string DisabledAttributeName = "disabled";

	#endregion // DisabledAttributeName

	#region LinkedCellAttributeName

	private const string LinkedCellAttributeName = "linkedCell";

	#endregion // LinkedCellAttributeName

	#region ListFillRangeAttributeName

	private const string ListFillRangeAttributeName = "listFillRange";

	#endregion // ListFillRangeAttributeName

	#region LockedAttributeName

	private const string LockedAttributeName = "locked";

	#endregion // LockedAttributeName

	#region MacroAttributeName

	private const string MacroAttributeName = "macro";

	#endregion // MacroAttributeName

	#region PrintAttributeName

	private const string PrintAttributeName = "print";

	#endregion // PrintAttributeName

	#region RecalcAlwaysAttributeName

	private const string RecalcAlwaysAttributeName = "recalcAlways";

	#endregion // RecalcAlwaysAttributeName

	#region UiObjectAttributeName

	private const string UiObjectAttributeName = "uiObject";

	#endregion // UiObjectAttributeName

        #endregion // Constants

        #region Methods
		
        #region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
            // altText, linkedCell, listFillRange, macro and the relationship id start as null and
            // stay null when their attributes are absent.
            string altText = null;
            // autoFill, autoLine and autoPict default to true, so only an attribute that converts
            // to false turns them off.
            bool autoFill = true;
            bool autoLine = true;
            bool autoPict = true;
            // cf starts as "pict" and is replaced by the attribute text as given, so cf="emf"
            // leaves cf == "emf".
            string cf = "pict";
            // defaultSize, like locked and print further down, starts as true.
            bool defaultSize = true;
            // disabled, recalcAlways and uiObject default to false, so each becomes true only
            // through its own attribute.
            bool disabled = false;
            string rid = null;
            string linkedCell = null;
            string listFillRange = null;
            bool locked = true;
            string macro = null;
            bool print = true;
            bool recalcAlways = false;
            bool uiObject = false;

            string qName;

            // Attributes
            foreach ( ExcelXmlAttribute attribute in element.Attributes )
            {
                qName = XmlElementBase.GetQualifiedAttributeName( attribute );

                // Attributes not listed here fall through the switch and are ignored. A repeated
                // attribute overwrites the earlier value, because each case assigns directly.
                switch ( qName )
                {
                    case AltTextAttributeName:
                        {
                            // Each case passes the local's current value as the default to
                            // GetAttributeValue and casts the result back to the local's type,
                            // string for text attributes and bool for flags.
                            altText = (string)XmlElementBase.GetAttributeValue( attribute, DataType.String, altText );
                        }
                        break;
                    case AutoFillAttributeName:
                        {
                            autoFill = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, autoFill );
                        }
                        break;
                    case AutoLineAttributeName:
                        {
                            autoLine = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, autoLine );
                        }
                        break;
                    case AutoPictAttributeName:
                        {
                            autoPict = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, autoPict );
                        }
                        break;
                    case CfAttributeName:
                        {
                            cf = (string)XmlElementBase.GetAttributeValue( attribute, DataType.String, cf );
                        }
                        break;
                    case DefaultSizeAttributeName:
                        {
                            defaultSize = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, defaultSize );
                        }
                        break;
                    case DisabledAttributeName:
                        {
                            disabled = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, disabled );
                        }
                        break;
                    // The transitional and strict relationship-id names are inherited constants
                    // that map to the same rid local, so either namespace form is accepted.
                    case RelationshipIdAttributeName:
                    case RelationshipIdAttributeNameStrict:
                        {
                            rid = (string)XmlElementBase.GetAttributeValue( attribute, DataType.String, rid );
                        }
                        break;
                    case LinkedCellAttributeName:
                        {
                            // linkedCell and listFillRange are kept as raw reference strings, and
                            // no formula parsing happens here.
                            linkedCell = (string)XmlElementBase.GetAttributeValue( attribute, DataType.String, linkedCell );
                        }
                        break;
                    case ListFillRangeAttributeName:
                        {
                            listFillRange = (string)XmlElementBase.GetAttributeValue( attribute, DataType.String, listFillRange );
                        }
                        break;
                    case LockedAttributeName:
                        {
                            locked = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, locked );
                        }
                        break;
                    case MacroAttributeName:
                        {
                            // macro is also kept as text, unlike the legacy FmlaMacro element,
                            // whose value is parsed into a Formula.
                            macro = (string)XmlElementBase.GetAttributeValue( attribute, DataType.String, macro );
                        }
                        break;
                    case PrintAttributeName:
                        {
                            // print and locked start true, so only an explicit attribute with a
                            // false value clears them.
                            print = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, print );
                        }
                        break;
                    case RecalcAlwaysAttributeName:
                        {
                            recalcAlways = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, recalcAlways );
                        }
                        break;
                    case UiObjectAttributeName:
                        {
                            uiObject = (bool)XmlElementBase.GetAttributeValue( attribute, DataType.Boolean, uiObject );
                        }
                        break;
                }
            }
	}

	#endregion // Load
	
	#region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
	    string val = string.Empty;
	}

	#endregion // Save

        #endregion // Methods
    }
}
