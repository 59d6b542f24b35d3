/*
 * Reads and writes the legacy VML ClientData element for the LegacyShapeData found on the context
 * stack. Load takes only the ObjectType attribute from it. Child elements such as Row, Column,
 * Visible, RowHidden and ColHidden fill the same LegacyShapeData through their own Load methods.
 * Save writes ObjectType and then adds child elements in a fixed order. Most of them are added
 * only when their property is set, and each child's Save reads its value from the same
 * LegacyShapeData on the context stack.
 */
using System;
using Synetors.Documents.Excel.Serialization.OpenXml.Excel;

namespace Synetors.Documents.Excel.Serialization.Excel2007.SharedElements.LegacyDrawing
{
	/// <summary>
	/// Implements the ClientData element in the Excel Namespace in Legacy Drawing VML Parts.
	/// </summary>
	internal class ClientDataLegacyElement : XmlElementBase
    {
		#region Constants

		/// <summary>
		/// The name of the element.
		/// </summary>
		public const string LocalName = "ClientData";

		/// <summary>
		/// The qualified name of the element.
		/// </summary>
		public const string QualifiedName = "urn:schemas-microsoft-com:office:excel/ClientData";

		/// <summary>
		/// This is matched against the name that GetQualifiedAttributeName returns, so it is
		/// compared as an unprefixed name.
		/// </summary>
		private const string ObjectTypeAttributeName = "ObjectType";
		#endregion //Constants

		#region Methods

		#region Protected Methods

		#region Load
		protected override void Load(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, string value, ref bool isReaderOnNextNode)
		{
			LegacyShapeData legacyShapeData = manager.ContextStack.Get<LegacyShapeData>();
			if (legacyShapeData == null)
				return;

			// Attributes other than ObjectType are ignored.
			foreach (ExcelXmlAttribute attr in element.Attributes)
			{
				string attributeName = XmlElementBase.GetQualifiedAttributeName(attr);
				switch (attributeName)
				{
					case ObjectTypeAttributeName:
					{
						legacyShapeData.ObjectType = attr.Value;
					}
					break;
				}
			}
		}
		#endregion //Load

		#region Save
		protected override void Save(Excel2007WorkbookSerializationManager manager, ExcelXmlElement element, ref string value)
		{
			LegacyShapeData legacyShapeData = (LegacyShapeData)manager.ContextStack[typeof(LegacyShapeData)];
			if (legacyShapeData == null)
				return;

			// ObjectType Attribute
			XmlElementBase.AddAttribute(element, ObjectTypeAttributeName, legacyShapeData.ObjectType);

			if (legacyShapeData.PathElement != null)
			{
				// PathElement is pushed onto the context stack before the Path child is added, so
				// that the child's save can find it. LockElement follows the same pattern below.
				manager.ContextStack.Push(legacyShapeData.PathElement);
				XmlElementBase.AddElement(element, PathLegacyElement.QualifiedName);
			}

			if (legacyShapeData.LockElement != null)
			{
				manager.ContextStack.Push(legacyShapeData.LockElement);
				XmlElementBase.AddElement(element, LockLegacyElement.QualifiedName);
			}

			if (legacyShapeData.TextBoxCache != null)
			{
				// The text box cache writes its own elements under this element here, so they come
				// after Path and Lock and before the flag elements.
				legacyShapeData.TextBoxCache.SaveDataUnderParentElement(manager, element, null);
			}

			#region ClientData <-> MoveWithCells
			// The MoveWithCells element is written only when the property is false, so the true
			// case adds no child.
			if (!legacyShapeData.MoveWithCells)
				XmlElementBase.AddElement(element, MoveWithCellsLegacyElement.QualifiedName);
			#endregion //ClientData <-> MoveWithCells

			#region ClientData <-> SizeWithCells
			// SizeWithCells follows the same rule as MoveWithCells: the element is written only
			// when the property is false.
			if (!legacyShapeData.SizeWithCells)
				XmlElementBase.AddElement(element, SizeWithCellsLegacyElement.QualifiedName);
			#endregion //ClientData <-> SizeWithCells

			#region ClientData <-> Anchor
			// Anchor is always written, and AnchorLegacyElement.Save formats the eight AnchorData
			// entries from the same LegacyShapeData.
			XmlElementBase.AddElement(element, AnchorLegacyElement.QualifiedName);
			#endregion //ClientData <-> Anchor

			#region ClientData <-> Row
			// Row and Column are written only when they have a value, and their element Save
			// methods write that value as text.
			if (legacyShapeData.Row != null)
				XmlElementBase.AddElement(element, RowLegacyElement.QualifiedName);
			#endregion //ClientData <-> Row

			#region ClientData <-> Column
			if (legacyShapeData.Column != null)
				XmlElementBase.AddElement(element, ColumnLegacyElement.QualifiedName);
			#endregion //ClientData <-> Column

			#region ClientData <-> Visible
			// Visible holds the raw element text, which VisibleLegacyElement copies in and out
			// unchanged.
			if (legacyShapeData.Visible != null)
				XmlElementBase.AddElement(element, VisibleLegacyElement.QualifiedName);
			#endregion //ClientData <-> Visible

			#region ClientData <-> RowHidden
			// RowHidden and ColHidden are written only when true. Their Load methods set true
			// whenever the element is present, so the element's presence alone carries the value.
			if (legacyShapeData.RowHidden)
				XmlElementBase.AddElement(element, RowHiddenLegacyElement.QualifiedName);
			#endregion //ClientData <-> RowHidden

			#region ClientData <-> ColHidden
			if (legacyShapeData.ColHidden)
				XmlElementBase.AddElement(element, ColHiddenLegacyElement.QualifiedName);
			#endregion //ClientData <-> ColHidden

			#region ClientData <-> DefaultSize
			// From here on, each optional child is added only when its property is not null. The
			// order of these calls sets the order of the children in the output.
			if (legacyShapeData.DefaultSize != null)
				XmlElementBase.AddElement(element, DefaultSizeLegacyElement.QualifiedName);
			#endregion //ClientData <-> DefaultSize

			#region ClientData <-> PrintObject
			if (legacyShapeData.PrintObject != null)
				XmlElementBase.AddElement(element, PrintObjectLegacyElement.QualifiedName);
			#endregion //ClientData <-> PrintObject

			#region ClientData <-> AutoFill
			if (legacyShapeData.AutoFill != null)
				XmlElementBase.AddElement(element, AutoFillLegacyElement.QualifiedName);
			#endregion //ClientData <-> AutoFill

			#region ClientData <-> AutoLine
			if (legacyShapeData.AutoLine != null)
				XmlElementBase.AddElement(element, AutoLineLegacyElement.QualifiedName);
			#endregion //ClientData <-> AutoLine

			#region ClientData <-> CF
			if (legacyShapeData.CF != null)
				XmlElementBase.AddElement(element, CFLegacyElement.QualifiedName);
			#endregion //ClientData <-> CF

			#region ClientData <-> AutoPict
			if (legacyShapeData.AutoPict != null)
				XmlElementBase.AddElement(element, AutoPictLegacyElement.QualifiedName);
			#endregion //ClientData <-> AutoPict

			#region ClientData <-> MapOCX
			if (legacyShapeData.MapOCX != null)
				XmlElementBase.AddElement(element, MapOCXLegacyElement.QualifiedName);
			#endregion //ClientData <-> MapOCX

			#region ClientData <-> FmlaMacro
			if (legacyShapeData.FmlaMacro != null)
				XmlElementBase.AddElement(element, FmlaMacroLegacyElement.QualifiedName);
			#endregion //ClientData <-> FmlaMacro

			#region ClientData <-> TextHAlign
			if (legacyShapeData.TextHAlign != null)
				XmlElementBase.AddElement(element, TextHAlignLegacyElement.QualifiedName);
			#endregion //ClientData <-> TextHAlign

			#region ClientData <-> TextVAlign
			if (legacyShapeData.TextVAlign != null)
				XmlElementBase.AddElement(element, TextVAlignLegacyElement.QualifiedName);
			#endregion //ClientData <-> TextVAlign

			#region ClientData <-> NoThreeD
			if (legacyShapeData.NoThreeD != null)
				XmlElementBase.AddElement(element, NoThreeDLegacyElement.QualifiedName);
			#endregion //ClientData <-> NoThreeD

			#region ClientData <-> FirstButton
			if (legacyShapeData.FirstButton != null)
				XmlElementBase.AddElement(element, FirstButtonLegacyElement.QualifiedName);
			#endregion //ClientData <-> FirstButton
		}
		#endregion //Save

		#endregion //Protected Methods

		#endregion //Methods
	}
}
