/*
 * Turns the VML FmlaMacro element text into a parsed Formula on LegacyShapeData during load, and
 * turns that formula back into reference text during save.
 */
using System;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
    internal class FmlaMacroLegacyElement : XmlElementBase
    {
        #region Constants
                	
	#region LocalName

	public const string LocalName = "FmlaMacro";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/FmlaMacro";

	#endregion // QualifiedName

	#endregion // Constants

	#region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
	    LegacyShapeData shapeData = manager.ContextStack.Get<LegacyShapeData>( );
            if ( shapeData == null )
                return;

            try
            {
                // The context ties the formula to the workbook and to the worksheet on the stack,
                // with a null row, a column argument of -1, invariant culture and A1 references,
                // so parsing does not depend on the current locale.
                FormulaUtilities.FormulaContext context = FormulaUtilities.FormulaParser.CreateFormulaContext(
                    manager.Workbook, manager.ContextStack.Get<Worksheet>(), (WorksheetRow)null, (short)-1, System.Globalization.CultureInfo.InvariantCulture, CellReferenceMode.A1, FormulaType.Full);

                // The raw text first goes through BuildLoadingFormulaReferenceString. Any
                // exception from that call or from Formula.Parse is caught and discarded, so
                // FmlaMacro keeps its previous value and loading continues.
                shapeData.FmlaMacro = Formula.Parse(Utilities.BuildLoadingFormulaReferenceString(value), FormulaType.Full, context, manager.OrderedExternalReferences);
            }
            catch (Exception)
            {
            }
	}

	#endregion // Load
	
	#region Save

	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
            LegacyShapeData shapeData = manager.ContextStack.Get<LegacyShapeData>( );
            if ( shapeData == null )
                return;

            // The manager is passed along with the formula so the saved reference text is built
            // with the workbook's serialization state.
            value = Utilities.BuildSavingFormulaReferenceString( shapeData.FmlaMacro, manager );
	}

	#endregion Save
    }
}
