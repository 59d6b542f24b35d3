/*
 * Emits the controls container for a worksheet on save. It pushes a ListContext over the manager's
 * control shapes and adds one control child per shape, and ControlElement.Save later consumes
 * those shapes in order. Load reads nothing from the element.
 */
using System;
using System.Linq;

namespace Synetors.Documents.Excel.Serialization.Excel2007.XLSX.Elements
{
    internal class ControlsElement : XLSXElementBase
    {
        #region Constants
		
#region LocalName

	public const string LocalName = "controls";

	#endregion // LocalName
		
	#region QualifiedName

	public const string QualifiedName = "http://schemas.openxmlformats.org/spreadsheetml/2006/main/controls";

	#endregion // QualifiedName

        #endregion // Constants

        #region Methods
		
        #region Load

	protected override void Load( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode )
	{
	}

	#endregion // Load
	
        #region Save
		
	protected override void Save( Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value )
	{
	    Worksheet worksheet = manager.ContextStack.Get<Worksheet>( );
            if ( worksheet == null )
                return;

	    // The list context must be on the stack before the children are added, because each
	    // ControlElement.Save looks it up to take its shape.
	    ListContext<UnknownShape> context = new ListContext<UnknownShape>( manager.ControlShapesInCurrentWorksheet );
	    manager.ContextStack.Push( context );

	    // With zero control shapes no control children are added. The count must match the list,
	    // because each child consumes exactly one item.
	    XmlElementBase.AddElements( element, ControlElement.QualifiedName, context.Count );
	}
        #endregion // Save

        #endregion // Methods
    }
}
