namespace Synetors.Documents.RichTextDocumentDesign
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Diagnostics;
	using System.IO;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Media;
	using Microsoft.Windows.Design.Features;
	using Microsoft.Windows.Design.Metadata;

	internal partial class MetadataStore : IProvideAttributeTable
    {
		public AttributeTable AttributeTable
		{
			get
			{

				
                bool devenv = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                bool applyBrowsable =
                    ToolboxBrowsableBehaviorType != null;

				AttributeTableBuilder builder = new AttributeTableBuilder();
				Type type;
				Assembly typeAssembly;
				Attribute toolboxBrowsableAttributes = null;
                
                Utility.SendWebRequest(new RequestData(typeof(Synetors.Documents.RichText.RichTextDocument).Assembly, "Read attributes"));

				type = typeof(Synetors.Documents.RichText.RichTextDocument);
				typeAssembly = type.Assembly;

                #region Synetors.Documents.RichText.ListLevelDefinitionCollection

				type = typeAssembly.GetType("Synetors.Documents.RichText.ListLevelDefinitionCollection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinitionCollection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinitionCollection", "Count", new DescriptionAttribute(SR.GetString("ListLevelDefinitionCollection_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinitionCollection", "IsReadOnly", new DescriptionAttribute(SR.GetString("ListLevelDefinitionCollection_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.ListLevelDefinitionCollection
				
				#region Synetors.Documents.RichText.RichTextObjectBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextObjectBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectBase", "IsSealed", new DescriptionAttribute(SR.GetString("RichTextObjectBase_IsSealed_Property")), new DisplayNameAttribute("IsSealed"));
				#endregion //Synetors.Documents.RichText.RichTextObjectBase
				
				#region Synetors.Documents.RichText.NodeAttributeCollection

				type = typeAssembly.GetType("Synetors.Documents.RichText.NodeAttributeCollection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeAttributeCollection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeAttributeCollection", "Count", new DescriptionAttribute(SR.GetString("NodeAttributeCollection_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeAttributeCollection", "IsReadOnly", new DescriptionAttribute(SR.GetString("NodeAttributeCollection_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.NodeAttributeCollection
				
				#region Synetors.Documents.RichText.NodeCollection

				type = typeAssembly.GetType("Synetors.Documents.RichText.NodeCollection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeCollection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeCollection", "Count", new DescriptionAttribute(SR.GetString("NodeCollection_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeCollection", "IsReadOnly", new DescriptionAttribute(SR.GetString("NodeCollection_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeCollection", "Parent", new DescriptionAttribute(SR.GetString("NodeCollection_Parent_Property")), new DisplayNameAttribute("Parent"));
				#endregion //Synetors.Documents.RichText.NodeCollection
				
				#region Synetors.Documents.RichText.RichTextListCollection

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextListCollection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListCollection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListCollection", "Count", new DescriptionAttribute(SR.GetString("RichTextObjectKeyedCollectionBase`1_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListCollection", "IsReadOnly", new DescriptionAttribute(SR.GetString("RichTextObjectKeyedCollectionBase`1_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.RichTextListCollection
				
				#region Synetors.Documents.RichText.RichTextObjectKeyedCollectionBase<TKey, TValue>

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextObjectKeyedCollectionBase`1");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectKeyedCollectionBase`1", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectKeyedCollectionBase`1", "Count", new DescriptionAttribute(SR.GetString("RichTextObjectKeyedCollectionBase`1_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectKeyedCollectionBase`1", "IsReadOnly", new DescriptionAttribute(SR.GetString("RichTextObjectKeyedCollectionBase`1_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.RichTextObjectKeyedCollectionBase<TKey, TValue>
				
				#region Synetors.Documents.RichText.RichTextObjectCollectionBase<T>

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextObjectCollectionBase`1");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectCollectionBase`1", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectCollectionBase`1", "Count", new DescriptionAttribute(SR.GetString("RichTextObjectCollectionBase`1_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectCollectionBase`1", "IsReadOnly", new DescriptionAttribute(SR.GetString("RichTextObjectCollectionBase`1_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.RichTextObjectCollectionBase<T>
				
				#region Synetors.Documents.RichText.RichTextStyleCollection

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextStyleCollection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleCollection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleCollection", "Count", new DescriptionAttribute(SR.GetString("RichTextObjectKeyedCollectionBase`1_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleCollection", "IsReadOnly", new DescriptionAttribute(SR.GetString("RichTextObjectKeyedCollectionBase`1_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.RichTextStyleCollection
				
				#region Synetors.Documents.RichText.TableColumnsCollection

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableColumnsCollection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableColumnsCollection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableColumnsCollection", "Count", new DescriptionAttribute(SR.GetString("RichTextObjectCollectionBase`1_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableColumnsCollection", "IsReadOnly", new DescriptionAttribute(SR.GetString("RichTextObjectCollectionBase`1_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.TableColumnsCollection
				
				#region Synetors.Documents.RichText.TabStopCollection

				type = typeAssembly.GetType("Synetors.Documents.RichText.TabStopCollection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TabStopCollection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TabStopCollection", "Count", new DescriptionAttribute(SR.GetString("TabStopCollection_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TabStopCollection", "IsReadOnly", new DescriptionAttribute(SR.GetString("TabStopCollection_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.TabStopCollection
				
				#region Synetors.Documents.RichText.ColorInfo

				type = typeAssembly.GetType("Synetors.Documents.RichText.ColorInfo");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ColorInfo", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ColorInfo", "Automatic", new DescriptionAttribute(SR.GetString("ColorInfo_Automatic_Property")), new DisplayNameAttribute("Automatic"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ColorInfo", "Color", new DescriptionAttribute(SR.GetString("ColorInfo_Color_Property")), new DisplayNameAttribute("Color"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ColorInfo", "IsAutomatic", new DescriptionAttribute(SR.GetString("ColorInfo_IsAutomatic_Property")), new DisplayNameAttribute("IsAutomatic"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ColorInfo", "ThemeColorType", new DescriptionAttribute(SR.GetString("ColorInfo_ThemeColorType_Property")), new DisplayNameAttribute("ThemeColorType"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ColorInfo", "Tint", new DescriptionAttribute(SR.GetString("ColorInfo_Tint_Property")), new DisplayNameAttribute("Tint"));
				#endregion //Synetors.Documents.RichText.ColorInfo
				
				#region Synetors.Documents.RichText.NodeAttribute

				type = typeAssembly.GetType("Synetors.Documents.RichText.NodeAttribute");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeAttribute", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeAttribute", "Name", new DescriptionAttribute(SR.GetString("NodeAttribute_Name_Property")), new DisplayNameAttribute("Name"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeAttribute", "Value", new DescriptionAttribute(SR.GetString("NodeAttribute_Value_Property")), new DisplayNameAttribute("Value"));
				#endregion //Synetors.Documents.RichText.NodeAttribute
				
				#region Synetors.Documents.RichText.BlockNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.BlockNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.BlockNode", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.BlockNode
				
				#region Synetors.Documents.RichText.NodeBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.NodeBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", "Document", new DescriptionAttribute(SR.GetString("NodeBase_Document_Property")), new DisplayNameAttribute("Document"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", "Id", new DescriptionAttribute(SR.GetString("NodeBase_Id_Property")), new DisplayNameAttribute("Id"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", "ChildNodes", new DescriptionAttribute(SR.GetString("NodeBase_ChildNodes_Property")), new DisplayNameAttribute("ChildNodes"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", "CustomAttributes", new DescriptionAttribute(SR.GetString("NodeBase_CustomAttributes_Property")), new DisplayNameAttribute("CustomAttributes"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", "HasChildNodes", new DescriptionAttribute(SR.GetString("NodeBase_HasChildNodes_Property")), new DisplayNameAttribute("HasChildNodes"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", "Parent", new DescriptionAttribute(SR.GetString("NodeBase_Parent_Property")), new DisplayNameAttribute("Parent"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", "HasCustomAttributes", new DescriptionAttribute(SR.GetString("NodeBase_HasCustomAttributes_Property")), new DisplayNameAttribute("HasCustomAttributes"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeBase", "Type", new DescriptionAttribute(SR.GetString("NodeBase_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.NodeBase
				
				#region Synetors.Documents.RichText.BreakNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.BreakNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.BreakNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.BreakNode", "BreakType", new DescriptionAttribute(SR.GetString("BreakNode_BreakType_Property")), new DisplayNameAttribute("BreakType"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.BreakNode", "BreakClearMode", new DescriptionAttribute(SR.GetString("BreakNode_BreakClearMode_Property")), new DisplayNameAttribute("BreakClearMode"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.BreakNode", "Type", new DescriptionAttribute(SR.GetString("BreakNode_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.BreakNode
				
				#region Synetors.Documents.RichText.TableCellNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableCellNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellNode", "Settings", new DescriptionAttribute(SR.GetString("TableCellNode_Settings_Property")), new DisplayNameAttribute("Settings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellNode", "SettingsResolved", new DescriptionAttribute(SR.GetString("TableCellNode_SettingsResolved_Property")), new DisplayNameAttribute("SettingsResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellNode", "Row", new DescriptionAttribute(SR.GetString("TableCellNode_Row_Property")), new DisplayNameAttribute("Row"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellNode", "Type", new DescriptionAttribute(SR.GetString("TableCellNode_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.TableCellNode
				
				#region Synetors.Documents.RichText.DocumentBodyNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.DocumentBodyNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentBodyNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentBodyNode", "Type", new DescriptionAttribute(SR.GetString("DocumentBodyNode_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.DocumentBodyNode
				
				#region Synetors.Documents.RichText.DocumentRootNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.DocumentRootNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", "Body", new DescriptionAttribute(SR.GetString("DocumentRootNode_Body_Property")), new DisplayNameAttribute("Body"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", "HasUnsupportedContent", new DescriptionAttribute(SR.GetString("DocumentRootNode_HasUnsupportedContent_Property")), new DisplayNameAttribute("HasUnsupportedContent"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", "Lists", new DescriptionAttribute(SR.GetString("DocumentRootNode_Lists_Property")), new DisplayNameAttribute("Lists"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", "Settings", new DescriptionAttribute(SR.GetString("DocumentRootNode_Settings_Property")), new DisplayNameAttribute("Settings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", "Styles", new DescriptionAttribute(SR.GetString("DocumentRootNode_Styles_Property")), new DisplayNameAttribute("Styles"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", "ThemeInfoResolved", new DescriptionAttribute(SR.GetString("DocumentRootNode_ThemeInfoResolved_Property")), new DisplayNameAttribute("ThemeInfoResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", "Type", new DescriptionAttribute(SR.GetString("DocumentRootNode_Type_Property")), new DisplayNameAttribute("Type"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentRootNode", "DocumentProperties", new DescriptionAttribute(SR.GetString("DocumentRootNode_DocumentProperties_Property")), new DisplayNameAttribute("DocumentProperties"));
				#endregion //Synetors.Documents.RichText.DocumentRootNode
				
				#region Synetors.Documents.RichText.NodeTreeWalker

				type = typeAssembly.GetType("Synetors.Documents.RichText.NodeTreeWalker");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeTreeWalker", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.NodeTreeWalker
				
				#region Synetors.Documents.RichText.NodeVisitor

				type = typeAssembly.GetType("Synetors.Documents.RichText.NodeVisitor");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeVisitor", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.NodeVisitor
				
				#region Synetors.Documents.RichText.HyperlinkNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.HyperlinkNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.HyperlinkNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.HyperlinkNode", "IsFollowed", new DescriptionAttribute(SR.GetString("HyperlinkNode_IsFollowed_Property")), new DisplayNameAttribute("IsFollowed"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.HyperlinkNode", "Tooltip", new DescriptionAttribute(SR.GetString("HyperlinkNode_Tooltip_Property")), new DisplayNameAttribute("Tooltip"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.HyperlinkNode", "TooltipResolved", new DescriptionAttribute(SR.GetString("HyperlinkNode_TooltipResolved_Property")), new DisplayNameAttribute("TooltipResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.HyperlinkNode", "TrackHistory", new DescriptionAttribute(SR.GetString("HyperlinkNode_TrackHistory_Property")), new DisplayNameAttribute("TrackHistory"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.HyperlinkNode", "Uri", new DescriptionAttribute(SR.GetString("HyperlinkNode_Uri_Property")), new DisplayNameAttribute("Uri"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.HyperlinkNode", "Type", new DescriptionAttribute(SR.GetString("HyperlinkNode_Type_Property")), new DisplayNameAttribute("Type"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.HyperlinkNode", "EscapeUri", new DescriptionAttribute(SR.GetString("HyperlinkNode_EscapeUri_Property")), new DisplayNameAttribute("EscapeUri"));
				#endregion //Synetors.Documents.RichText.HyperlinkNode
				
				#region Synetors.Documents.RichText.ImageNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.ImageNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "Image", new DescriptionAttribute(SR.GetString("ImageNode_Image_Property")), new DisplayNameAttribute("Image"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "ImageUri", new DescriptionAttribute(SR.GetString("ImageNode_ImageUri_Property")), new DisplayNameAttribute("ImageUri"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "RenderEffectsMargin", new DescriptionAttribute(SR.GetString("ImageNode_RenderEffectsMargin_Property")), new DisplayNameAttribute("RenderEffectsMargin"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "RenderSize", new DescriptionAttribute(SR.GetString("ImageNode_RenderSize_Property")), new DisplayNameAttribute("RenderSize"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "Cropping", new DescriptionAttribute(SR.GetString("ImageNode_Cropping_Property")), new DisplayNameAttribute("Cropping"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "Transform", new DescriptionAttribute(SR.GetString("ImageNode_Transform_Property")), new DisplayNameAttribute("Transform"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "ImageResolved", new DescriptionAttribute(SR.GetString("ImageNode_ImageResolved_Property")), new DisplayNameAttribute("ImageResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "Error", new DescriptionAttribute(SR.GetString("ImageNode_Error_Property")), new DisplayNameAttribute("Error"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "Type", new DescriptionAttribute(SR.GetString("ImageNode_Type_Property")), new DisplayNameAttribute("Type"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ImageNode", "RenderSizeResolved", new DescriptionAttribute(SR.GetString("ImageNode_RenderSizeResolved_Property")), new DisplayNameAttribute("RenderSizeResolved"));
				#endregion //Synetors.Documents.RichText.ImageNode
				
				#region Synetors.Documents.RichText.TableRowNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableRowNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowNode", "Cells", new DescriptionAttribute(SR.GetString("TableRowNode_Cells_Property")), new DisplayNameAttribute("Cells"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowNode", "Settings", new DescriptionAttribute(SR.GetString("TableRowNode_Settings_Property")), new DisplayNameAttribute("Settings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowNode", "TableSettingsExceptions", new DescriptionAttribute(SR.GetString("TableRowNode_TableSettingsExceptions_Property")), new DisplayNameAttribute("TableSettingsExceptions"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowNode", "TableSettingsResolved", new DescriptionAttribute(SR.GetString("TableRowNode_TableSettingsResolved_Property")), new DisplayNameAttribute("TableSettingsResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowNode", "Type", new DescriptionAttribute(SR.GetString("TableRowNode_Type_Property")), new DisplayNameAttribute("Type"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowNode", "SettingsResolved", new DescriptionAttribute(SR.GetString("TableRowNode_SettingsResolved_Property")), new DisplayNameAttribute("SettingsResolved"));
				#endregion //Synetors.Documents.RichText.TableRowNode
				
				#region Synetors.Documents.RichText.TableNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableNode", "Grid", new DescriptionAttribute(SR.GetString("TableNode_Grid_Property")), new DisplayNameAttribute("Grid"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableNode", "Rows", new DescriptionAttribute(SR.GetString("TableNode_Rows_Property")), new DisplayNameAttribute("Rows"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableNode", "Settings", new DescriptionAttribute(SR.GetString("TableNode_Settings_Property")), new DisplayNameAttribute("Settings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableNode", "StyleId", new DescriptionAttribute(SR.GetString("TableNode_StyleId_Property")), new DisplayNameAttribute("StyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableNode", "Type", new DescriptionAttribute(SR.GetString("TableNode_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.TableNode
				
				#region Synetors.Documents.RichText.NumberFormat

				type = typeAssembly.GetType("Synetors.Documents.RichText.NumberFormat");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "Bullet", new DescriptionAttribute(SR.GetString("NumberFormat_Bullet_Property")), new DisplayNameAttribute("Bullet"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "CardinalText", new DescriptionAttribute(SR.GetString("NumberFormat_CardinalText_Property")), new DisplayNameAttribute("CardinalText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "Decimal", new DescriptionAttribute(SR.GetString("NumberFormat_Decimal_Property")), new DisplayNameAttribute("Decimal"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "DecimalEnclosedFullstop", new DescriptionAttribute(SR.GetString("NumberFormat_DecimalEnclosedFullstop_Property")), new DisplayNameAttribute("DecimalEnclosedFullstop"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "DecimalEnclosedParen", new DescriptionAttribute(SR.GetString("NumberFormat_DecimalEnclosedParen_Property")), new DisplayNameAttribute("DecimalEnclosedParen"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "LowerLetter", new DescriptionAttribute(SR.GetString("NumberFormat_LowerLetter_Property")), new DisplayNameAttribute("LowerLetter"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "LowerRoman", new DescriptionAttribute(SR.GetString("NumberFormat_LowerRoman_Property")), new DisplayNameAttribute("LowerRoman"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "Ordinal", new DescriptionAttribute(SR.GetString("NumberFormat_Ordinal_Property")), new DisplayNameAttribute("Ordinal"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "OrdinalText", new DescriptionAttribute(SR.GetString("NumberFormat_OrdinalText_Property")), new DisplayNameAttribute("OrdinalText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "UpperLetter", new DescriptionAttribute(SR.GetString("NumberFormat_UpperLetter_Property")), new DisplayNameAttribute("UpperLetter"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "UpperRoman", new DescriptionAttribute(SR.GetString("NumberFormat_UpperRoman_Property")), new DisplayNameAttribute("UpperRoman"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "CustomFormat", new DescriptionAttribute(SR.GetString("NumberFormat_CustomFormat_Property")), new DisplayNameAttribute("CustomFormat"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "IsCustom", new DescriptionAttribute(SR.GetString("NumberFormat_IsCustom_Property")), new DisplayNameAttribute("IsCustom"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NumberFormat", "Type", new DescriptionAttribute(SR.GetString("NumberFormat_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.NumberFormat
				
				#region Synetors.Documents.RichText.PlainTextFormatOptions

				type = typeAssembly.GetType("Synetors.Documents.RichText.PlainTextFormatOptions");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.PlainTextFormatOptions", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.PlainTextFormatOptions", "ListItemSeparationText", new DescriptionAttribute(SR.GetString("PlainTextFormatOptions_ListItemSeparationText_Property")), new DisplayNameAttribute("ListItemSeparationText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.PlainTextFormatOptions", "NewLineText", new DescriptionAttribute(SR.GetString("PlainTextFormatOptions_NewLineText_Property")), new DisplayNameAttribute("NewLineText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.PlainTextFormatOptions", "ParagraphSeparationText", new DescriptionAttribute(SR.GetString("PlainTextFormatOptions_ParagraphSeparationText_Property")), new DisplayNameAttribute("ParagraphSeparationText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.PlainTextFormatOptions", "TableCellSeparationText", new DescriptionAttribute(SR.GetString("PlainTextFormatOptions_TableCellSeparationText_Property")), new DisplayNameAttribute("TableCellSeparationText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.PlainTextFormatOptions", "TableRowSeparationText", new DescriptionAttribute(SR.GetString("PlainTextFormatOptions_TableRowSeparationText_Property")), new DisplayNameAttribute("TableRowSeparationText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.PlainTextFormatOptions", "ImagePlaceholderText", new DescriptionAttribute(SR.GetString("PlainTextFormatOptions_ImagePlaceholderText_Property")), new DisplayNameAttribute("ImagePlaceholderText"));
				#endregion //Synetors.Documents.RichText.PlainTextFormatOptions
				
				#region Synetors.Documents.RichText.RichTextBorder

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextBorder");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextBorder", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextBorder", "BorderThickness", new DescriptionAttribute(SR.GetString("RichTextBorder_BorderThickness_Property")), new DisplayNameAttribute("BorderThickness"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextBorder", "BorderType", new DescriptionAttribute(SR.GetString("RichTextBorder_BorderType_Property")), new DisplayNameAttribute("BorderType"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextBorder", "Color", new DescriptionAttribute(SR.GetString("RichTextBorder_Color_Property")), new DisplayNameAttribute("Color"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextBorder", "Size", new DescriptionAttribute(SR.GetString("RichTextBorder_Size_Property")), new DisplayNameAttribute("Size"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextBorder", "Spacing", new DescriptionAttribute(SR.GetString("RichTextBorder_Spacing_Property")), new DisplayNameAttribute("Spacing"));
				#endregion //Synetors.Documents.RichText.RichTextBorder
				
				#region Synetors.Documents.RichText.RichTextDocumentVersion

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextDocumentVersion");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocumentVersion", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocumentVersion", "Version", new DescriptionAttribute(SR.GetString("RichTextDocumentVersion_Version_Property")), new DisplayNameAttribute("Version"));
				#endregion //Synetors.Documents.RichText.RichTextDocumentVersion
				
				#region Synetors.Documents.RichText.RichTextImage

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextImage");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextImage", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextImage", "Format", new DescriptionAttribute(SR.GetString("RichTextImage_Format_Property")), new DisplayNameAttribute("Format"));
				#endregion //Synetors.Documents.RichText.RichTextImage
				
				#region Synetors.Documents.RichText.RichTextList

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextList");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextList", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextList", "Id", new DescriptionAttribute(SR.GetString("RichTextList_Id_Property")), new DisplayNameAttribute("Id"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextList", "LevelOverrides", new DescriptionAttribute(SR.GetString("RichTextList_LevelOverrides_Property")), new DisplayNameAttribute("LevelOverrides"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextList", "ListStyleId", new DescriptionAttribute(SR.GetString("RichTextList_ListStyleId_Property")), new DisplayNameAttribute("ListStyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextList", "Template", new DescriptionAttribute(SR.GetString("RichTextList_Template_Property")), new DisplayNameAttribute("Template"));
				#endregion //Synetors.Documents.RichText.RichTextList
				
				#region Synetors.Documents.RichText.RichTextListItemInfo

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextListItemInfo");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListItemInfo", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListItemInfo", "Owner", new DescriptionAttribute(SR.GetString("RichTextListItemInfo_Owner_Property")), new DisplayNameAttribute("Owner"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListItemInfo", "Indicator", new DescriptionAttribute(SR.GetString("RichTextListItemInfo_Indicator_Property")), new DisplayNameAttribute("Indicator"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListItemInfo", "IndicatorSettingsResolved", new DescriptionAttribute(SR.GetString("RichTextListItemInfo_IndicatorSettingsResolved_Property")), new DisplayNameAttribute("IndicatorSettingsResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListItemInfo", "LevelDefinition", new DescriptionAttribute(SR.GetString("RichTextListItemInfo_LevelDefinition_Property")), new DisplayNameAttribute("LevelDefinition"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextListItemInfo", "ItemNumber", new DescriptionAttribute(SR.GetString("RichTextListItemInfo_ItemNumber_Property")), new DisplayNameAttribute("ItemNumber"));
				#endregion //Synetors.Documents.RichText.RichTextListItemInfo
				
				#region Synetors.Documents.RichText.ListTemplate

				type = typeAssembly.GetType("Synetors.Documents.RichText.ListTemplate");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListTemplate", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListTemplate", "LevelDefinitions", new DescriptionAttribute(SR.GetString("ListTemplate_LevelDefinitions_Property")), new DisplayNameAttribute("LevelDefinitions"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListTemplate", "ListType", new DescriptionAttribute(SR.GetString("ListTemplate_ListType_Property")), new DisplayNameAttribute("ListType"));
				#endregion //Synetors.Documents.RichText.ListTemplate
				
				#region Synetors.Documents.RichText.ListLevelOverride

				type = typeAssembly.GetType("Synetors.Documents.RichText.ListLevelOverride");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelOverride", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelOverride", "Level", new DescriptionAttribute(SR.GetString("ListLevelOverride_Level_Property")), new DisplayNameAttribute("Level"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelOverride", "LevelDefinition", new DescriptionAttribute(SR.GetString("ListLevelOverride_LevelDefinition_Property")), new DisplayNameAttribute("LevelDefinition"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelOverride", "StartOverride", new DescriptionAttribute(SR.GetString("ListLevelOverride_StartOverride_Property")), new DisplayNameAttribute("StartOverride"));
				#endregion //Synetors.Documents.RichText.ListLevelOverride
				
				#region Synetors.Documents.RichText.ListLevelOverrideCollection

				type = typeAssembly.GetType("Synetors.Documents.RichText.ListLevelOverrideCollection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelOverrideCollection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelOverrideCollection", "Count", new DescriptionAttribute(SR.GetString("RichTextObjectCollectionBase`1_Count_Property")), new DisplayNameAttribute("Count"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelOverrideCollection", "IsReadOnly", new DescriptionAttribute(SR.GetString("RichTextObjectCollectionBase`1_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				#endregion //Synetors.Documents.RichText.ListLevelOverrideCollection
				
				#region Synetors.Documents.RichText.RichTextObjectHelpers

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextObjectHelpers");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectHelpers", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.RichTextObjectHelpers
				
				#region Synetors.Documents.RichText.RichTextScriptCodeMappings

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextScriptCodeMappings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextScriptCodeMappings", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.RichTextScriptCodeMappings
				
				#region Synetors.Documents.RichText.RichTextThemeColorScheme

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextThemeColorScheme");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Accent1", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Accent1_Property")), new DisplayNameAttribute("Accent1"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Accent2", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Accent2_Property")), new DisplayNameAttribute("Accent2"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Accent3", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Accent3_Property")), new DisplayNameAttribute("Accent3"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Accent4", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Accent4_Property")), new DisplayNameAttribute("Accent4"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Accent5", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Accent5_Property")), new DisplayNameAttribute("Accent5"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Accent6", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Accent6_Property")), new DisplayNameAttribute("Accent6"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Dark1", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Dark1_Property")), new DisplayNameAttribute("Dark1"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Dark2", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Dark2_Property")), new DisplayNameAttribute("Dark2"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "FollowedHyperlink", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_FollowedHyperlink_Property")), new DisplayNameAttribute("FollowedHyperlink"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Hyperlink", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Hyperlink_Property")), new DisplayNameAttribute("Hyperlink"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Light1", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Light1_Property")), new DisplayNameAttribute("Light1"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Light2", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Light2_Property")), new DisplayNameAttribute("Light2"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeColorScheme", "Name", new DescriptionAttribute(SR.GetString("RichTextThemeColorScheme_Name_Property")), new DisplayNameAttribute("Name"));
				#endregion //Synetors.Documents.RichText.RichTextThemeColorScheme
				
				#region Synetors.Documents.RichText.ThemeColorDefinition

				type = typeAssembly.GetType("Synetors.Documents.RichText.ThemeColorDefinition");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ThemeColorDefinition", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ThemeColorDefinition", "Color", new DescriptionAttribute(SR.GetString("ThemeColorDefinition_Color_Property")), new DisplayNameAttribute("Color"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ThemeColorDefinition", "SystemColorType", new DescriptionAttribute(SR.GetString("ThemeColorDefinition_SystemColorType_Property")), new DisplayNameAttribute("SystemColorType"));
				#endregion //Synetors.Documents.RichText.ThemeColorDefinition
				
				#region Synetors.Documents.RichText.RichTextThemeFontScheme

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextThemeFontScheme");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontScheme", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontScheme", "MajorFonts", new DescriptionAttribute(SR.GetString("RichTextThemeFontScheme_MajorFonts_Property")), new DisplayNameAttribute("MajorFonts"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontScheme", "MinorFonts", new DescriptionAttribute(SR.GetString("RichTextThemeFontScheme_MinorFonts_Property")), new DisplayNameAttribute("MinorFonts"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontScheme", "Name", new DescriptionAttribute(SR.GetString("RichTextThemeFontScheme_Name_Property")), new DisplayNameAttribute("Name"));
				#endregion //Synetors.Documents.RichText.RichTextThemeFontScheme
				
				#region Synetors.Documents.RichText.RichTextThemeFontSet

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextThemeFontSet");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontSet", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontSet", "ComplexScriptFontName", new DescriptionAttribute(SR.GetString("RichTextThemeFontSet_ComplexScriptFontName_Property")), new DisplayNameAttribute("ComplexScriptFontName"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontSet", "EastAsianFontName", new DescriptionAttribute(SR.GetString("RichTextThemeFontSet_EastAsianFontName_Property")), new DisplayNameAttribute("EastAsianFontName"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontSet", "LatinFontName", new DescriptionAttribute(SR.GetString("RichTextThemeFontSet_LatinFontName_Property")), new DisplayNameAttribute("LatinFontName"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeFontSet", "ScriptCodeMappings", new DescriptionAttribute(SR.GetString("RichTextThemeFontSet_ScriptCodeMappings_Property")), new DisplayNameAttribute("ScriptCodeMappings"));
				#endregion //Synetors.Documents.RichText.RichTextThemeFontSet
				
				#region Synetors.Documents.RichText.RichTextThemeInfo

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextThemeInfo");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeInfo", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeInfo", "ColorScheme", new DescriptionAttribute(SR.GetString("RichTextThemeInfo_ColorScheme_Property")), new DisplayNameAttribute("ColorScheme"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeInfo", "FontScheme", new DescriptionAttribute(SR.GetString("RichTextThemeInfo_FontScheme_Property")), new DisplayNameAttribute("FontScheme"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextThemeInfo", "Name", new DescriptionAttribute(SR.GetString("RichTextThemeInfo_Name_Property")), new DisplayNameAttribute("Name"));
				#endregion //Synetors.Documents.RichText.RichTextThemeInfo
				
				#region Synetors.Documents.RichText.AreaSpecificSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.AreaSpecificSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "BottomLeftCell", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_BottomLeftCell_Property")), new DisplayNameAttribute("BottomLeftCell"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "BottomRightCell", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_BottomRightCell_Property")), new DisplayNameAttribute("BottomRightCell"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "EvenColumnBanding", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_EvenColumnBanding_Property")), new DisplayNameAttribute("EvenColumnBanding"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "EvenRowBanding", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_EvenRowBanding_Property")), new DisplayNameAttribute("EvenRowBanding"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "FirstColumn", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_FirstColumn_Property")), new DisplayNameAttribute("FirstColumn"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "FirstRow", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_FirstRow_Property")), new DisplayNameAttribute("FirstRow"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "LastColumn", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_LastColumn_Property")), new DisplayNameAttribute("LastColumn"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "LastRow", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_LastRow_Property")), new DisplayNameAttribute("LastRow"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "OddColumnBanding", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_OddColumnBanding_Property")), new DisplayNameAttribute("OddColumnBanding"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "OddRowBanding", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_OddRowBanding_Property")), new DisplayNameAttribute("OddRowBanding"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "TopLeftCell", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_TopLeftCell_Property")), new DisplayNameAttribute("TopLeftCell"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "TopRightCell", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_TopRightCell_Property")), new DisplayNameAttribute("TopRightCell"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.AreaSpecificSettings", "WholeTable", new DescriptionAttribute(SR.GetString("AreaSpecificSettings_WholeTable_Property")), new DisplayNameAttribute("WholeTable"));
				#endregion //Synetors.Documents.RichText.AreaSpecificSettings
				
				#region Synetors.Documents.RichText.FloatingTableSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.FloatingTableSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FloatingTableSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FloatingTableSettings", "AllowOverlap", new DescriptionAttribute(SR.GetString("FloatingTableSettings_AllowOverlap_Property")), new DisplayNameAttribute("AllowOverlap"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FloatingTableSettings", "BottomFromText", new DescriptionAttribute(SR.GetString("FloatingTableSettings_BottomFromText_Property")), new DisplayNameAttribute("BottomFromText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FloatingTableSettings", "LeftFromText", new DescriptionAttribute(SR.GetString("FloatingTableSettings_LeftFromText_Property")), new DisplayNameAttribute("LeftFromText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FloatingTableSettings", "RightFromText", new DescriptionAttribute(SR.GetString("FloatingTableSettings_RightFromText_Property")), new DisplayNameAttribute("RightFromText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FloatingTableSettings", "TopFromText", new DescriptionAttribute(SR.GetString("FloatingTableSettings_TopFromText_Property")), new DisplayNameAttribute("TopFromText"));
				#endregion //Synetors.Documents.RichText.FloatingTableSettings
				
				#region Synetors.Documents.RichText.FrameSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.FrameSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FrameSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FrameSettingsBase", "HorizontalAlignment", new DescriptionAttribute(SR.GetString("FrameSettingsBase_HorizontalAlignment_Property")), new DisplayNameAttribute("HorizontalAlignment"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FrameSettingsBase", "HorizontalAnchor", new DescriptionAttribute(SR.GetString("FrameSettingsBase_HorizontalAnchor_Property")), new DisplayNameAttribute("HorizontalAnchor"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FrameSettingsBase", "VerticalAlignment", new DescriptionAttribute(SR.GetString("FrameSettingsBase_VerticalAlignment_Property")), new DisplayNameAttribute("VerticalAlignment"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FrameSettingsBase", "VerticalAnchor", new DescriptionAttribute(SR.GetString("FrameSettingsBase_VerticalAnchor_Property")), new DisplayNameAttribute("VerticalAnchor"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FrameSettingsBase", "X", new DescriptionAttribute(SR.GetString("FrameSettingsBase_X_Property")), new DisplayNameAttribute("X"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FrameSettingsBase", "Y", new DescriptionAttribute(SR.GetString("FrameSettingsBase_Y_Property")), new DisplayNameAttribute("Y"));
				#endregion //Synetors.Documents.RichText.FrameSettingsBase
				
				#region Synetors.Documents.RichText.ListLevelDefinition

				type = typeAssembly.GetType("Synetors.Documents.RichText.ListLevelDefinition");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "Level", new DescriptionAttribute(SR.GetString("ListLevelDefinition_Level_Property")), new DisplayNameAttribute("Level"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "LevelText", new DescriptionAttribute(SR.GetString("ListLevelDefinition_LevelText_Property")), new DisplayNameAttribute("LevelText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "NumberAlignment", new DescriptionAttribute(SR.GetString("ListLevelDefinition_NumberAlignment_Property")), new DisplayNameAttribute("NumberAlignment"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "NumberFormat", new DescriptionAttribute(SR.GetString("ListLevelDefinition_NumberFormat_Property")), new DisplayNameAttribute("NumberFormat"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "NumberSettings", new DescriptionAttribute(SR.GetString("ListLevelDefinition_NumberSettings_Property")), new DisplayNameAttribute("NumberSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "NumberSuffix", new DescriptionAttribute(SR.GetString("ListLevelDefinition_NumberSuffix_Property")), new DisplayNameAttribute("NumberSuffix"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "ParagraphSettings", new DescriptionAttribute(SR.GetString("ListLevelDefinition_ParagraphSettings_Property")), new DisplayNameAttribute("ParagraphSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "ParagraphStyleId", new DescriptionAttribute(SR.GetString("ListLevelDefinition_ParagraphStyleId_Property")), new DisplayNameAttribute("ParagraphStyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "RestartAtLevel", new DescriptionAttribute(SR.GetString("ListLevelDefinition_RestartAtLevel_Property")), new DisplayNameAttribute("RestartAtLevel"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "Start", new DescriptionAttribute(SR.GetString("ListLevelDefinition_Start_Property")), new DisplayNameAttribute("Start"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListLevelDefinition", "UseLegalNumberFormat", new DescriptionAttribute(SR.GetString("ListLevelDefinition_UseLegalNumberFormat_Property")), new DisplayNameAttribute("UseLegalNumberFormat"));
				#endregion //Synetors.Documents.RichText.ListLevelDefinition
				
				#region Synetors.Documents.RichText.TableAreaCellSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableAreaCellSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaCellSettings", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.TableAreaCellSettings
				
				#region Synetors.Documents.RichText.TableCellSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableCellSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettingsBase", "Borders", new DescriptionAttribute(SR.GetString("TableCellSettingsBase_Borders_Property")), new DisplayNameAttribute("Borders"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettingsBase", "Margins", new DescriptionAttribute(SR.GetString("TableCellSettingsBase_Margins_Property")), new DisplayNameAttribute("Margins"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettingsBase", "Shading", new DescriptionAttribute(SR.GetString("TableCellSettingsBase_Shading_Property")), new DisplayNameAttribute("Shading"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettingsBase", "VerticalAlignment", new DescriptionAttribute(SR.GetString("TableCellSettingsBase_VerticalAlignment_Property")), new DisplayNameAttribute("VerticalAlignment"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettingsBase", "Wrap", new DescriptionAttribute(SR.GetString("TableCellSettingsBase_Wrap_Property")), new DisplayNameAttribute("Wrap"));
				#endregion //Synetors.Documents.RichText.TableCellSettingsBase
				
				#region Synetors.Documents.RichText.TableAreaRowSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableAreaRowSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaRowSettings", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.TableAreaRowSettings
				
				#region Synetors.Documents.RichText.TableRowSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableRowSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettingsBase", "AllowSplit", new DescriptionAttribute(SR.GetString("TableRowSettingsBase_AllowSplit_Property")), new DisplayNameAttribute("AllowSplit"));
				#endregion //Synetors.Documents.RichText.TableRowSettingsBase
				
				#region Synetors.Documents.RichText.TableSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableSettingsBase", "Alignment", new DescriptionAttribute(SR.GetString("TableSettingsBase_Alignment_Property")), new DisplayNameAttribute("Alignment"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableSettingsBase", "CellSpacing", new DescriptionAttribute(SR.GetString("TableSettingsBase_CellSpacing_Property")), new DisplayNameAttribute("CellSpacing"));
				#endregion //Synetors.Documents.RichText.TableSettingsBase
				
				#region Synetors.Documents.RichText.TableInstanceSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableInstanceSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableInstanceSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableInstanceSettingsBase", "AreaUsageFlags", new DescriptionAttribute(SR.GetString("TableInstanceSettingsBase_AreaUsageFlags_Property")), new DisplayNameAttribute("AreaUsageFlags"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableInstanceSettingsBase", "TableLayout", new DescriptionAttribute(SR.GetString("TableInstanceSettingsBase_TableLayout_Property")), new DisplayNameAttribute("TableLayout"));
				#endregion //Synetors.Documents.RichText.TableInstanceSettingsBase
				
				#region Synetors.Documents.RichText.TableLevelSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableLevelSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableLevelSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableLevelSettingsBase", "Borders", new DescriptionAttribute(SR.GetString("TableLevelSettingsBase_Borders_Property")), new DisplayNameAttribute("Borders"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableLevelSettingsBase", "CellMargins", new DescriptionAttribute(SR.GetString("TableLevelSettingsBase_CellMargins_Property")), new DisplayNameAttribute("CellMargins"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableLevelSettingsBase", "Shading", new DescriptionAttribute(SR.GetString("TableLevelSettingsBase_Shading_Property")), new DisplayNameAttribute("Shading"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableLevelSettingsBase", "TableIndent", new DescriptionAttribute(SR.GetString("TableLevelSettingsBase_TableIndent_Property")), new DisplayNameAttribute("TableIndent"));
				#endregion //Synetors.Documents.RichText.TableLevelSettingsBase
				
				#region Synetors.Documents.RichText.TableRowSettingsExceptions

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableRowSettingsExceptions");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettingsExceptions", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.TableRowSettingsExceptions
				
				#region Synetors.Documents.RichText.TableColumn

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableColumn");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableColumn", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableColumn", "Width", new DescriptionAttribute(SR.GetString("TableColumn_Width_Property")), new DisplayNameAttribute("Width"));
				#endregion //Synetors.Documents.RichText.TableColumn
				
				#region Synetors.Documents.RichText.TableGrid

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableGrid");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableGrid", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableGrid", "Columns", new DescriptionAttribute(SR.GetString("TableGrid_Columns_Property")), new DisplayNameAttribute("Columns"));
				#endregion //Synetors.Documents.RichText.TableGrid
				
				#region Synetors.Documents.RichText.DocumentContentChangedEventArgs

				type = typeAssembly.GetType("Synetors.Documents.RichText.DocumentContentChangedEventArgs");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentContentChangedEventArgs", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentContentChangedEventArgs", "ChangeType", new DescriptionAttribute(SR.GetString("DocumentContentChangedEventArgs_ChangeType_Property")), new DisplayNameAttribute("ChangeType"));
				#endregion //Synetors.Documents.RichText.DocumentContentChangedEventArgs
				
				#region Synetors.Documents.RichText.RichTextClipboardOperationCancelEventArgs

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextClipboardOperationCancelEventArgs");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextClipboardOperationCancelEventArgs", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextClipboardOperationCancelEventArgs", "RootNode", new DescriptionAttribute(SR.GetString("RichTextClipboardOperationCancelEventArgs_RootNode_Property")), new DisplayNameAttribute("RootNode"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextClipboardOperationCancelEventArgs", "Selection", new DescriptionAttribute(SR.GetString("RichTextClipboardOperationCancelEventArgs_Selection_Property")), new DisplayNameAttribute("Selection"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextClipboardOperationCancelEventArgs", "SerializationProviderUsedToLoadData", new DescriptionAttribute(SR.GetString("RichTextClipboardOperationCancelEventArgs_SerializationProviderUsedToLoadData_Property")), new DisplayNameAttribute("SerializationProviderUsedToLoadData"));
				#endregion //Synetors.Documents.RichText.RichTextClipboardOperationCancelEventArgs
				
				#region Synetors.Documents.RichText.RichTextClipboardOperationEventArgs

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextClipboardOperationEventArgs");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextClipboardOperationEventArgs", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextClipboardOperationEventArgs", "SerializationProviderUsedToLoadData", new DescriptionAttribute(SR.GetString("RichTextClipboardOperationEventArgs_SerializationProviderUsedToLoadData_Property")), new DisplayNameAttribute("SerializationProviderUsedToLoadData"));
				#endregion //Synetors.Documents.RichText.RichTextClipboardOperationEventArgs
				
				#region Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, false, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter", "LoadOptions", new DescriptionAttribute(SR.GetString("CustomBinaryDocumentAdapter_LoadOptions_Property")), new DisplayNameAttribute("LoadOptions"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter", "SaveOptions", new DescriptionAttribute(SR.GetString("CustomBinaryDocumentAdapter_SaveOptions_Property")), new DisplayNameAttribute("SaveOptions"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter", "SerializationProvider", new DescriptionAttribute(SR.GetString("CustomBinaryDocumentAdapter_SerializationProvider_Property")), new DisplayNameAttribute("SerializationProvider"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter", "Value", new DescriptionAttribute(SR.GetString("CustomBinaryDocumentAdapter_Value_Property")), new DisplayNameAttribute("Value"));
				#endregion //Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter
				
				#region Synetors.Documents.RichText.Serialization.RichTextDocumentAdapterBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.RichTextDocumentAdapterBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.RichTextDocumentAdapterBase", toolboxBrowsableAttributes );
				Utility.AddTelemetryAttributes(builder, type);

				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.RichTextDocumentAdapterBase", "DelayAfterFirstEdit", new DescriptionAttribute(SR.GetString("RichTextDocumentAdapterBase_DelayAfterFirstEdit_Property")), new DisplayNameAttribute("DelayAfterFirstEdit"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.RichTextDocumentAdapterBase", "DelayAfterLastEdit", new DescriptionAttribute(SR.GetString("RichTextDocumentAdapterBase_DelayAfterLastEdit_Property")), new DisplayNameAttribute("DelayAfterLastEdit"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.RichTextDocumentAdapterBase", "Document", new DescriptionAttribute(SR.GetString("RichTextDocumentAdapterBase_Document_Property")), new DisplayNameAttribute("Document"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.RichTextDocumentAdapterBase", "RefreshTrigger", new DescriptionAttribute(SR.GetString("RichTextDocumentAdapterBase_RefreshTrigger_Property")), new DisplayNameAttribute("RefreshTrigger"));
				#endregion //Synetors.Documents.RichText.Serialization.RichTextDocumentAdapterBase
				
				#region Synetors.Documents.RichText.Serialization.LoadDocumentContext

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.LoadDocumentContext");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadDocumentContext", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadDocumentContext", "Document", new DescriptionAttribute(SR.GetString("LoadDocumentContext_Document_Property")), new DisplayNameAttribute("Document"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadDocumentContext", "Options", new DescriptionAttribute(SR.GetString("LoadDocumentContext_Options_Property")), new DisplayNameAttribute("Options"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadDocumentContext", "Stream", new DescriptionAttribute(SR.GetString("LoadDocumentContext_Stream_Property")), new DisplayNameAttribute("Stream"));
				#endregion //Synetors.Documents.RichText.Serialization.LoadDocumentContext
				
				#region Synetors.Documents.RichText.Serialization.LoadFromClipboardContext

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.LoadFromClipboardContext");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadFromClipboardContext", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadFromClipboardContext", "Data", new DescriptionAttribute(SR.GetString("LoadFromClipboardContext_Data_Property")), new DisplayNameAttribute("Data"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadFromClipboardContext", "Format", new DescriptionAttribute(SR.GetString("LoadFromClipboardContext_Format_Property")), new DisplayNameAttribute("Format"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadFromClipboardContext", "HasMultipleSelections", new DescriptionAttribute(SR.GetString("LoadFromClipboardContext_HasMultipleSelections_Property")), new DisplayNameAttribute("HasMultipleSelections"));
				#endregion //Synetors.Documents.RichText.Serialization.LoadFromClipboardContext
				
				#region Synetors.Documents.RichText.Serialization.LoadFromClipboardResult

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.LoadFromClipboardResult");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadFromClipboardResult", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadFromClipboardResult", "BreakParagraphAfterContent", new DescriptionAttribute(SR.GetString("LoadFromClipboardResult_BreakParagraphAfterContent_Property")), new DisplayNameAttribute("BreakParagraphAfterContent"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadFromClipboardResult", "RootNode", new DescriptionAttribute(SR.GetString("LoadFromClipboardResult_RootNode_Property")), new DisplayNameAttribute("RootNode"));
				#endregion //Synetors.Documents.RichText.Serialization.LoadFromClipboardResult
				
				#region Synetors.Documents.RichText.Serialization.LoadOptionsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.LoadOptionsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.LoadOptionsBase", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.Serialization.LoadOptionsBase
				
				#region Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, false, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter", "FormatOptions", new DescriptionAttribute(SR.GetString("PlainTextDocumentAdapter_FormatOptions_Property")), new DisplayNameAttribute("FormatOptions"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter", "Value", new DescriptionAttribute(SR.GetString("PlainTextDocumentAdapter_Value_Property")), new DisplayNameAttribute("Value"));
				#endregion //Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter
				
				#region Synetors.Documents.RichText.Serialization.PlainTextLoadOptions

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.PlainTextLoadOptions");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextLoadOptions", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextLoadOptions", "Encoding", new DescriptionAttribute(SR.GetString("PlainTextLoadOptions_Encoding_Property")), new DisplayNameAttribute("Encoding"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextLoadOptions", "FormatOptions", new DescriptionAttribute(SR.GetString("PlainTextLoadOptions_FormatOptions_Property")), new DisplayNameAttribute("FormatOptions"));
				#endregion //Synetors.Documents.RichText.Serialization.PlainTextLoadOptions
				
				#region Synetors.Documents.RichText.Serialization.PlainTextSaveOptions

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.PlainTextSaveOptions");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextSaveOptions", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextSaveOptions", "Encoding", new DescriptionAttribute(SR.GetString("PlainTextSaveOptions_Encoding_Property")), new DisplayNameAttribute("Encoding"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextSaveOptions", "FormatOptions", new DescriptionAttribute(SR.GetString("PlainTextSaveOptions_FormatOptions_Property")), new DisplayNameAttribute("FormatOptions"));
				#endregion //Synetors.Documents.RichText.Serialization.PlainTextSaveOptions
				
				#region Synetors.Documents.RichText.Serialization.SaveOptionsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.SaveOptionsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveOptionsBase", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.Serialization.SaveOptionsBase
				
				#region Synetors.Documents.RichText.Serialization.PlainTextSerializationProvider

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.PlainTextSerializationProvider");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextSerializationProvider", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextSerializationProvider", "Instance", new DescriptionAttribute(SR.GetString("PlainTextSerializationProvider_Instance_Property")), new DisplayNameAttribute("Instance"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextSerializationProvider", "ClipboardFormatOptions", new DescriptionAttribute(SR.GetString("PlainTextSerializationProvider_ClipboardFormatOptions_Property")), new DisplayNameAttribute("ClipboardFormatOptions"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.PlainTextSerializationProvider", "FormatOptions", new DescriptionAttribute(SR.GetString("PlainTextSerializationProvider_FormatOptions_Property")), new DisplayNameAttribute("FormatOptions"));
				#endregion //Synetors.Documents.RichText.Serialization.PlainTextSerializationProvider
				
				#region Synetors.Documents.RichText.Serialization.SerializationProviderBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.SerializationProviderBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SerializationProviderBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SerializationProviderBase", "SupportedClipboardFormats", new DescriptionAttribute(SR.GetString("SerializationProviderBase_SupportedClipboardFormats_Property")), new DisplayNameAttribute("SupportedClipboardFormats"));
				#endregion //Synetors.Documents.RichText.Serialization.SerializationProviderBase
				
				#region Synetors.Documents.RichText.Serialization.SaveDocumentContext

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.SaveDocumentContext");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveDocumentContext", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveDocumentContext", "DocumentRootNode", new DescriptionAttribute(SR.GetString("SaveDocumentContext_DocumentRootNode_Property")), new DisplayNameAttribute("DocumentRootNode"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveDocumentContext", "Options", new DescriptionAttribute(SR.GetString("SaveDocumentContext_Options_Property")), new DisplayNameAttribute("Options"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveDocumentContext", "Stream", new DescriptionAttribute(SR.GetString("SaveDocumentContext_Stream_Property")), new DisplayNameAttribute("Stream"));
				#endregion //Synetors.Documents.RichText.Serialization.SaveDocumentContext
				
				#region Synetors.Documents.RichText.Serialization.SaveToClipboardContext

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.SaveToClipboardContext");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveToClipboardContext", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveToClipboardContext", "Data", new DescriptionAttribute(SR.GetString("SaveToClipboardContext_Data_Property")), new DisplayNameAttribute("Data"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveToClipboardContext", "Format", new DescriptionAttribute(SR.GetString("SaveToClipboardContext_Format_Property")), new DisplayNameAttribute("Format"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveToClipboardContext", "Selection", new DescriptionAttribute(SR.GetString("SaveToClipboardContext_Selection_Property")), new DisplayNameAttribute("Selection"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.SaveToClipboardContext", "SelectedContentRootNode", new DescriptionAttribute(SR.GetString("SaveToClipboardContext_SelectedContentRootNode_Property")), new DisplayNameAttribute("SelectedContentRootNode"));
				#endregion //Synetors.Documents.RichText.Serialization.SaveToClipboardContext
				
				#region Synetors.Documents.RichText.NodeVisitor<T>

				type = typeAssembly.GetType("Synetors.Documents.RichText.NodeVisitor`1");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeVisitor`1", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.NodeVisitor<T>
				
				#region Synetors.Documents.RichText.NodeVisitor<T, E>

				type = typeAssembly.GetType("Synetors.Documents.RichText.NodeVisitor`2");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.NodeVisitor`2", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.NodeVisitor<T, E>
				
				#region Synetors.Documents.RichText.ParagraphNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.ParagraphNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "IsListItemResolved", new DescriptionAttribute(SR.GetString("ParagraphNode_IsListItemResolved_Property")), new DisplayNameAttribute("IsListItemResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "MarkSettings", new DescriptionAttribute(SR.GetString("ParagraphNode_MarkSettings_Property")), new DisplayNameAttribute("MarkSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "Settings", new DescriptionAttribute(SR.GetString("ParagraphNode_Settings_Property")), new DisplayNameAttribute("Settings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "SettingsResolved", new DescriptionAttribute(SR.GetString("ParagraphNode_SettingsResolved_Property")), new DisplayNameAttribute("SettingsResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "StyleId", new DescriptionAttribute(SR.GetString("ParagraphNode_StyleId_Property")), new DisplayNameAttribute("StyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "ListItemInfoResolved", new DescriptionAttribute(SR.GetString("ParagraphNode_ListItemInfoResolved_Property")), new DisplayNameAttribute("ListItemInfoResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "ParagraphMarkSettingsResolved", new DescriptionAttribute(SR.GetString("ParagraphNode_ParagraphMarkSettingsResolved_Property")), new DisplayNameAttribute("ParagraphMarkSettingsResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "RunSettingsResolved", new DescriptionAttribute(SR.GetString("ParagraphNode_RunSettingsResolved_Property")), new DisplayNameAttribute("RunSettingsResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphNode", "Type", new DescriptionAttribute(SR.GetString("ParagraphNode_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.ParagraphNode
				
				#region Synetors.Documents.RichText.RunNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.RunNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RunNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RunNode", "Settings", new DescriptionAttribute(SR.GetString("RunNode_Settings_Property")), new DisplayNameAttribute("Settings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RunNode", "SettingsResolved", new DescriptionAttribute(SR.GetString("RunNode_SettingsResolved_Property")), new DisplayNameAttribute("SettingsResolved"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RunNode", "StyleId", new DescriptionAttribute(SR.GetString("RunNode_StyleId_Property")), new DisplayNameAttribute("StyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RunNode", "Type", new DescriptionAttribute(SR.GetString("RunNode_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.RunNode
				
				#region Synetors.Documents.RichText.TextNode

				type = typeAssembly.GetType("Synetors.Documents.RichText.TextNode");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextNode", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextNode", "Text", new DescriptionAttribute(SR.GetString("TextNode_Text_Property")), new DisplayNameAttribute("Text"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextNode", "Type", new DescriptionAttribute(SR.GetString("TextNode_Type_Property")), new DisplayNameAttribute("Type"));
				#endregion //Synetors.Documents.RichText.TextNode
				
				#region Synetors.Documents.RichText.Range

				type = typeAssembly.GetType("Synetors.Documents.RichText.Range");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "CharacterSettings", new DescriptionAttribute(SR.GetString("Range_CharacterSettings_Property")), new DisplayNameAttribute("CharacterSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "CharacterStyleId", new DescriptionAttribute(SR.GetString("Range_CharacterStyleId_Property")), new DisplayNameAttribute("CharacterStyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "Document", new DescriptionAttribute(SR.GetString("Range_Document_Property")), new DisplayNameAttribute("Document"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "DocumentSpan", new DescriptionAttribute(SR.GetString("Range_DocumentSpan_Property")), new DisplayNameAttribute("DocumentSpan"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "End", new DescriptionAttribute(SR.GetString("Range_End_Property")), new DisplayNameAttribute("End"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "Length", new DescriptionAttribute(SR.GetString("Range_Length_Property")), new DisplayNameAttribute("Length"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "Paragraphs", new DescriptionAttribute(SR.GetString("Range_Paragraphs_Property")), new DisplayNameAttribute("Paragraphs"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "ParagraphSettings", new DescriptionAttribute(SR.GetString("Range_ParagraphSettings_Property")), new DisplayNameAttribute("ParagraphSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "ParagraphStyleId", new DescriptionAttribute(SR.GetString("Range_ParagraphStyleId_Property")), new DisplayNameAttribute("ParagraphStyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "Start", new DescriptionAttribute(SR.GetString("Range_Start_Property")), new DisplayNameAttribute("Start"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Range", "Text", new DescriptionAttribute(SR.GetString("Range_Text_Property")), new DisplayNameAttribute("Text"));
				#endregion //Synetors.Documents.RichText.Range
				
				#region Synetors.Documents.RichText.RichTextObjectEqualityComparer<T>

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextObjectEqualityComparer`1");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextObjectEqualityComparer`1", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.RichTextObjectEqualityComparer<T>
				
				#region Synetors.Documents.RichText.Selection

				type = typeAssembly.GetType("Synetors.Documents.RichText.Selection");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Cells", new DescriptionAttribute(SR.GetString("Selection_Cells_Property")), new DisplayNameAttribute("Cells"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "DocumentSpan", new DescriptionAttribute(SR.GetString("Selection_DocumentSpan_Property")), new DisplayNameAttribute("DocumentSpan"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "IsActive", new DescriptionAttribute(SR.GetString("Selection_IsActive_Property")), new DisplayNameAttribute("IsActive"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Range", new DescriptionAttribute(SR.GetString("Selection_Range_Property")), new DisplayNameAttribute("Range"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Ranges", new DescriptionAttribute(SR.GetString("Selection_Ranges_Property")), new DisplayNameAttribute("Ranges"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Rows", new DescriptionAttribute(SR.GetString("Selection_Rows_Property")), new DisplayNameAttribute("Rows"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "CharacterSettings", new DescriptionAttribute(SR.GetString("Selection_CharacterSettings_Property")), new DisplayNameAttribute("CharacterSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "CharacterStyleId", new DescriptionAttribute(SR.GetString("Selection_CharacterStyleId_Property")), new DisplayNameAttribute("CharacterStyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Document", new DescriptionAttribute(SR.GetString("Selection_Document_Property")), new DisplayNameAttribute("Document"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "End", new DescriptionAttribute(SR.GetString("Selection_End_Property")), new DisplayNameAttribute("End"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Length", new DescriptionAttribute(SR.GetString("Selection_Length_Property")), new DisplayNameAttribute("Length"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Paragraphs", new DescriptionAttribute(SR.GetString("Selection_Paragraphs_Property")), new DisplayNameAttribute("Paragraphs"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "ParagraphSettings", new DescriptionAttribute(SR.GetString("Selection_ParagraphSettings_Property")), new DisplayNameAttribute("ParagraphSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "ParagraphStyleId", new DescriptionAttribute(SR.GetString("Selection_ParagraphStyleId_Property")), new DisplayNameAttribute("ParagraphStyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Start", new DescriptionAttribute(SR.GetString("Selection_Start_Property")), new DisplayNameAttribute("Start"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Selection", "Text", new DescriptionAttribute(SR.GetString("Selection_Text_Property")), new DisplayNameAttribute("Text"));
				#endregion //Synetors.Documents.RichText.Selection
				
				#region Synetors.Documents.RichText.BorderSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.BorderSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.BorderSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.BorderSettingsBase", "Bottom", new DescriptionAttribute(SR.GetString("BorderSettingsBase_Bottom_Property")), new DisplayNameAttribute("Bottom"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.BorderSettingsBase", "Top", new DescriptionAttribute(SR.GetString("BorderSettingsBase_Top_Property")), new DisplayNameAttribute("Top"));
				#endregion //Synetors.Documents.RichText.BorderSettingsBase
				
				#region Synetors.Documents.RichText.CharacterSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.CharacterSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "AllCaps", new DescriptionAttribute(SR.GetString("CharacterSettings_AllCaps_Property")), new DisplayNameAttribute("AllCaps"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Bold", new DescriptionAttribute(SR.GetString("CharacterSettings_Bold_Property")), new DisplayNameAttribute("Bold"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Border", new DescriptionAttribute(SR.GetString("CharacterSettings_Border_Property")), new DisplayNameAttribute("Border"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Color", new DescriptionAttribute(SR.GetString("CharacterSettings_Color_Property")), new DisplayNameAttribute("Color"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "ComplexScriptBold", new DescriptionAttribute(SR.GetString("CharacterSettings_ComplexScriptBold_Property")), new DisplayNameAttribute("ComplexScriptBold"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "ComplexScriptFontSize", new DescriptionAttribute(SR.GetString("CharacterSettings_ComplexScriptFontSize_Property")), new DisplayNameAttribute("ComplexScriptFontSize"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "ComplexScriptItalics", new DescriptionAttribute(SR.GetString("CharacterSettings_ComplexScriptItalics_Property")), new DisplayNameAttribute("ComplexScriptItalics"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "DoubleStrikeThrough", new DescriptionAttribute(SR.GetString("CharacterSettings_DoubleStrikeThrough_Property")), new DisplayNameAttribute("DoubleStrikeThrough"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Emboss", new DescriptionAttribute(SR.GetString("CharacterSettings_Emboss_Property")), new DisplayNameAttribute("Emboss"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Emphasis", new DescriptionAttribute(SR.GetString("CharacterSettings_Emphasis_Property")), new DisplayNameAttribute("Emphasis"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Engrave", new DescriptionAttribute(SR.GetString("CharacterSettings_Engrave_Property")), new DisplayNameAttribute("Engrave"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "ExpandPercent", new DescriptionAttribute(SR.GetString("CharacterSettings_ExpandPercent_Property")), new DisplayNameAttribute("ExpandPercent"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "FontKerning", new DescriptionAttribute(SR.GetString("CharacterSettings_FontKerning_Property")), new DisplayNameAttribute("FontKerning"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "FontSettings", new DescriptionAttribute(SR.GetString("CharacterSettings_FontSettings_Property")), new DisplayNameAttribute("FontSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "FontSize", new DescriptionAttribute(SR.GetString("CharacterSettings_FontSize_Property")), new DisplayNameAttribute("FontSize"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Hidden", new DescriptionAttribute(SR.GetString("CharacterSettings_Hidden_Property")), new DisplayNameAttribute("Hidden"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "HighlightColor", new DescriptionAttribute(SR.GetString("CharacterSettings_HighlightColor_Property")), new DisplayNameAttribute("HighlightColor"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Italics", new DescriptionAttribute(SR.GetString("CharacterSettings_Italics_Property")), new DisplayNameAttribute("Italics"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "LanguageSettings", new DescriptionAttribute(SR.GetString("CharacterSettings_LanguageSettings_Property")), new DisplayNameAttribute("LanguageSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Outline", new DescriptionAttribute(SR.GetString("CharacterSettings_Outline_Property")), new DisplayNameAttribute("Outline"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "RightToLeft", new DescriptionAttribute(SR.GetString("CharacterSettings_RightToLeft_Property")), new DisplayNameAttribute("RightToLeft"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Shading", new DescriptionAttribute(SR.GetString("CharacterSettings_Shading_Property")), new DisplayNameAttribute("Shading"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Shadow", new DescriptionAttribute(SR.GetString("CharacterSettings_Shadow_Property")), new DisplayNameAttribute("Shadow"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "SmallCaps", new DescriptionAttribute(SR.GetString("CharacterSettings_SmallCaps_Property")), new DisplayNameAttribute("SmallCaps"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "SnapToGrid", new DescriptionAttribute(SR.GetString("CharacterSettings_SnapToGrid_Property")), new DisplayNameAttribute("SnapToGrid"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "Spacing", new DescriptionAttribute(SR.GetString("CharacterSettings_Spacing_Property")), new DisplayNameAttribute("Spacing"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "StrikeThrough", new DescriptionAttribute(SR.GetString("CharacterSettings_StrikeThrough_Property")), new DisplayNameAttribute("StrikeThrough"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "SuppressProofing", new DescriptionAttribute(SR.GetString("CharacterSettings_SuppressProofing_Property")), new DisplayNameAttribute("SuppressProofing"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "UnderlineColor", new DescriptionAttribute(SR.GetString("CharacterSettings_UnderlineColor_Property")), new DisplayNameAttribute("UnderlineColor"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "UnderlineType", new DescriptionAttribute(SR.GetString("CharacterSettings_UnderlineType_Property")), new DisplayNameAttribute("UnderlineType"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "UseComplexScriptFormatting", new DescriptionAttribute(SR.GetString("CharacterSettings_UseComplexScriptFormatting_Property")), new DisplayNameAttribute("UseComplexScriptFormatting"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "VerticalAlignment", new DescriptionAttribute(SR.GetString("CharacterSettings_VerticalAlignment_Property")), new DisplayNameAttribute("VerticalAlignment"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "VerticalOffset", new DescriptionAttribute(SR.GetString("CharacterSettings_VerticalOffset_Property")), new DisplayNameAttribute("VerticalOffset"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterSettings", "WebHidden", new DescriptionAttribute(SR.GetString("CharacterSettings_WebHidden_Property")), new DisplayNameAttribute("WebHidden"));
				#endregion //Synetors.Documents.RichText.CharacterSettings
				
				#region Synetors.Documents.RichText.DocumentSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.DocumentSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentSettings", "Background", new DescriptionAttribute(SR.GetString("DocumentSettings_Background_Property")), new DisplayNameAttribute("Background"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentSettings", "DefaultCharacterSettings", new DescriptionAttribute(SR.GetString("DocumentSettings_DefaultCharacterSettings_Property")), new DisplayNameAttribute("DefaultCharacterSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentSettings", "ThemeFontLanguageSettings", new DescriptionAttribute(SR.GetString("DocumentSettings_ThemeFontLanguageSettings_Property")), new DisplayNameAttribute("ThemeFontLanguageSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentSettings", "DefaultParagraphSettings", new DescriptionAttribute(SR.GetString("DocumentSettings_DefaultParagraphSettings_Property")), new DisplayNameAttribute("DefaultParagraphSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentSettings", "DefaultTabStop", new DescriptionAttribute(SR.GetString("DocumentSettings_DefaultTabStop_Property")), new DisplayNameAttribute("DefaultTabStop"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentSettings", "ThemeInfo", new DescriptionAttribute(SR.GetString("DocumentSettings_ThemeInfo_Property")), new DisplayNameAttribute("ThemeInfo"));
				#endregion //Synetors.Documents.RichText.DocumentSettings
				
				#region Synetors.Documents.RichText.FontSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.FontSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FontSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FontSettings", "Ascii", new DescriptionAttribute(SR.GetString("FontSettings_Ascii_Property")), new DisplayNameAttribute("Ascii"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FontSettings", "ComplexScript", new DescriptionAttribute(SR.GetString("FontSettings_ComplexScript_Property")), new DisplayNameAttribute("ComplexScript"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FontSettings", "EastAsia", new DescriptionAttribute(SR.GetString("FontSettings_EastAsia_Property")), new DisplayNameAttribute("EastAsia"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FontSettings", "HighAnsi", new DescriptionAttribute(SR.GetString("FontSettings_HighAnsi_Property")), new DisplayNameAttribute("HighAnsi"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FontSettings", "Hint", new DescriptionAttribute(SR.GetString("FontSettings_Hint_Property")), new DisplayNameAttribute("Hint"));
				#endregion //Synetors.Documents.RichText.FontSettings
				
				#region Synetors.Documents.RichText.LanguageSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.LanguageSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.LanguageSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.LanguageSettings", "ComplexScript", new DescriptionAttribute(SR.GetString("LanguageSettings_ComplexScript_Property")), new DisplayNameAttribute("ComplexScript"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.LanguageSettings", "EastAsia", new DescriptionAttribute(SR.GetString("LanguageSettings_EastAsia_Property")), new DisplayNameAttribute("EastAsia"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.LanguageSettings", "Language", new DescriptionAttribute(SR.GetString("LanguageSettings_Language_Property")), new DisplayNameAttribute("Language"));
				#endregion //Synetors.Documents.RichText.LanguageSettings
				
				#region Synetors.Documents.RichText.ParagraphBorderSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.ParagraphBorderSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphBorderSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphBorderSettings", "Between", new DescriptionAttribute(SR.GetString("ParagraphBorderSettings_Between_Property")), new DisplayNameAttribute("Between"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphBorderSettings", "Left", new DescriptionAttribute(SR.GetString("ParagraphBorderSettings_Left_Property")), new DisplayNameAttribute("Left"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphBorderSettings", "Right", new DescriptionAttribute(SR.GetString("ParagraphBorderSettings_Right_Property")), new DisplayNameAttribute("Right"));
				#endregion //Synetors.Documents.RichText.ParagraphBorderSettings
				
				#region Synetors.Documents.RichText.ParagraphIndentationSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.ParagraphIndentationSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphIndentationSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphIndentationSettings", "End", new DescriptionAttribute(SR.GetString("ParagraphIndentationSettings_End_Property")), new DisplayNameAttribute("End"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphIndentationSettings", "FirstLine", new DescriptionAttribute(SR.GetString("ParagraphIndentationSettings_FirstLine_Property")), new DisplayNameAttribute("FirstLine"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphIndentationSettings", "Start", new DescriptionAttribute(SR.GetString("ParagraphIndentationSettings_Start_Property")), new DisplayNameAttribute("Start"));
				#endregion //Synetors.Documents.RichText.ParagraphIndentationSettings
				
				#region Synetors.Documents.RichText.ParagraphSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.ParagraphSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "AdjustRightIndent", new DescriptionAttribute(SR.GetString("ParagraphSettings_AdjustRightIndent_Property")), new DisplayNameAttribute("AdjustRightIndent"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "Borders", new DescriptionAttribute(SR.GetString("ParagraphSettings_Borders_Property")), new DisplayNameAttribute("Borders"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "ContextualSpacing", new DescriptionAttribute(SR.GetString("ParagraphSettings_ContextualSpacing_Property")), new DisplayNameAttribute("ContextualSpacing"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "Frame", new DescriptionAttribute(SR.GetString("ParagraphSettings_Frame_Property")), new DisplayNameAttribute("Frame"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "KeepLinesOnOnePage", new DescriptionAttribute(SR.GetString("ParagraphSettings_KeepLinesOnOnePage_Property")), new DisplayNameAttribute("KeepLinesOnOnePage"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "KeepWithNext", new DescriptionAttribute(SR.GetString("ParagraphSettings_KeepWithNext_Property")), new DisplayNameAttribute("KeepWithNext"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "HasTabStops", new DescriptionAttribute(SR.GetString("ParagraphSettings_HasTabStops_Property")), new DisplayNameAttribute("HasTabStops"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "Indentation", new DescriptionAttribute(SR.GetString("ParagraphSettings_Indentation_Property")), new DisplayNameAttribute("Indentation"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "ListId", new DescriptionAttribute(SR.GetString("ParagraphSettings_ListId_Property")), new DisplayNameAttribute("ListId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "ListLevel", new DescriptionAttribute(SR.GetString("ParagraphSettings_ListLevel_Property")), new DisplayNameAttribute("ListLevel"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "MirrorIndents", new DescriptionAttribute(SR.GetString("ParagraphSettings_MirrorIndents_Property")), new DisplayNameAttribute("MirrorIndents"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "OverflowPunctuation", new DescriptionAttribute(SR.GetString("ParagraphSettings_OverflowPunctuation_Property")), new DisplayNameAttribute("OverflowPunctuation"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "ParagraphAlignment", new DescriptionAttribute(SR.GetString("ParagraphSettings_ParagraphAlignment_Property")), new DisplayNameAttribute("ParagraphAlignment"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "RightToLeft", new DescriptionAttribute(SR.GetString("ParagraphSettings_RightToLeft_Property")), new DisplayNameAttribute("RightToLeft"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "Shading", new DescriptionAttribute(SR.GetString("ParagraphSettings_Shading_Property")), new DisplayNameAttribute("Shading"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "SnapToGrid", new DescriptionAttribute(SR.GetString("ParagraphSettings_SnapToGrid_Property")), new DisplayNameAttribute("SnapToGrid"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "Spacing", new DescriptionAttribute(SR.GetString("ParagraphSettings_Spacing_Property")), new DisplayNameAttribute("Spacing"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "StartOnNextPage", new DescriptionAttribute(SR.GetString("ParagraphSettings_StartOnNextPage_Property")), new DisplayNameAttribute("StartOnNextPage"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "SuppressAutoHyphens", new DescriptionAttribute(SR.GetString("ParagraphSettings_SuppressAutoHyphens_Property")), new DisplayNameAttribute("SuppressAutoHyphens"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "SuppressLineNumbers", new DescriptionAttribute(SR.GetString("ParagraphSettings_SuppressLineNumbers_Property")), new DisplayNameAttribute("SuppressLineNumbers"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "SuppressOverlap", new DescriptionAttribute(SR.GetString("ParagraphSettings_SuppressOverlap_Property")), new DisplayNameAttribute("SuppressOverlap"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "TabStops", new DescriptionAttribute(SR.GetString("ParagraphSettings_TabStops_Property")), new DisplayNameAttribute("TabStops"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "TextAlignment", new DescriptionAttribute(SR.GetString("ParagraphSettings_TextAlignment_Property")), new DisplayNameAttribute("TextAlignment"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "TopLinePunctuation", new DescriptionAttribute(SR.GetString("ParagraphSettings_TopLinePunctuation_Property")), new DisplayNameAttribute("TopLinePunctuation"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "WidowControl", new DescriptionAttribute(SR.GetString("ParagraphSettings_WidowControl_Property")), new DisplayNameAttribute("WidowControl"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSettings", "WordWrap", new DescriptionAttribute(SR.GetString("ParagraphSettings_WordWrap_Property")), new DisplayNameAttribute("WordWrap"));
				#endregion //Synetors.Documents.RichText.ParagraphSettings
				
				#region Synetors.Documents.RichText.ParagraphSpacingSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.ParagraphSpacingSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSpacingSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSpacingSettings", "AfterParagraph", new DescriptionAttribute(SR.GetString("ParagraphSpacingSettings_AfterParagraph_Property")), new DisplayNameAttribute("AfterParagraph"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSpacingSettings", "BeforeParagraph", new DescriptionAttribute(SR.GetString("ParagraphSpacingSettings_BeforeParagraph_Property")), new DisplayNameAttribute("BeforeParagraph"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphSpacingSettings", "LineSpacing", new DescriptionAttribute(SR.GetString("ParagraphSpacingSettings_LineSpacing_Property")), new DisplayNameAttribute("LineSpacing"));
				#endregion //Synetors.Documents.RichText.ParagraphSpacingSettings
				
				#region Synetors.Documents.RichText.TableAreaSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableAreaSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaSettings", "CharacterSettings", new DescriptionAttribute(SR.GetString("TableAreaSettings_CharacterSettings_Property")), new DisplayNameAttribute("CharacterSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaSettings", "CellSettings", new DescriptionAttribute(SR.GetString("TableAreaSettings_CellSettings_Property")), new DisplayNameAttribute("CellSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaSettings", "ParagraphSettings", new DescriptionAttribute(SR.GetString("TableAreaSettings_ParagraphSettings_Property")), new DisplayNameAttribute("ParagraphSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaSettings", "RowSettings", new DescriptionAttribute(SR.GetString("TableAreaSettings_RowSettings_Property")), new DisplayNameAttribute("RowSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaSettings", "TableSettings", new DescriptionAttribute(SR.GetString("TableAreaSettings_TableSettings_Property")), new DisplayNameAttribute("TableSettings"));
				#endregion //Synetors.Documents.RichText.TableAreaSettings
				
				#region Synetors.Documents.RichText.TableAreaTableSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableAreaTableSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableAreaTableSettings", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.TableAreaTableSettings
				
				#region Synetors.Documents.RichText.TableBorderSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableBorderSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableBorderSettings", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.TableBorderSettings
				
				#region Synetors.Documents.RichText.TableBorderSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableBorderSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableBorderSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableBorderSettingsBase", "End", new DescriptionAttribute(SR.GetString("TableBorderSettingsBase_End_Property")), new DisplayNameAttribute("End"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableBorderSettingsBase", "InsideHorizontal", new DescriptionAttribute(SR.GetString("TableBorderSettingsBase_InsideHorizontal_Property")), new DisplayNameAttribute("InsideHorizontal"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableBorderSettingsBase", "InsideVertical", new DescriptionAttribute(SR.GetString("TableBorderSettingsBase_InsideVertical_Property")), new DisplayNameAttribute("InsideVertical"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableBorderSettingsBase", "Start", new DescriptionAttribute(SR.GetString("TableBorderSettingsBase_Start_Property")), new DisplayNameAttribute("Start"));
				#endregion //Synetors.Documents.RichText.TableBorderSettingsBase
				
				#region Synetors.Documents.RichText.TableCellBorderSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableCellBorderSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellBorderSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellBorderSettings", "BottomRightToTopLeft", new DescriptionAttribute(SR.GetString("TableCellBorderSettings_BottomRightToTopLeft_Property")), new DisplayNameAttribute("BottomRightToTopLeft"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellBorderSettings", "BottomLeftToTopRight", new DescriptionAttribute(SR.GetString("TableCellBorderSettings_BottomLeftToTopRight_Property")), new DisplayNameAttribute("BottomLeftToTopRight"));
				#endregion //Synetors.Documents.RichText.TableCellBorderSettings
				
				#region Synetors.Documents.RichText.TableCellMargins

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableCellMargins");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellMargins", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellMargins", "Bottom", new DescriptionAttribute(SR.GetString("TableCellMargins_Bottom_Property")), new DisplayNameAttribute("Bottom"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellMargins", "End", new DescriptionAttribute(SR.GetString("TableCellMargins_End_Property")), new DisplayNameAttribute("End"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellMargins", "Start", new DescriptionAttribute(SR.GetString("TableCellMargins_Start_Property")), new DisplayNameAttribute("Start"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellMargins", "Top", new DescriptionAttribute(SR.GetString("TableCellMargins_Top_Property")), new DisplayNameAttribute("Top"));
				#endregion //Synetors.Documents.RichText.TableCellMargins
				
				#region Synetors.Documents.RichText.TableCellSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableCellSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", "AssociatedHeaderCellIds", new DescriptionAttribute(SR.GetString("TableCellSettings_AssociatedHeaderCellIds_Property")), new DisplayNameAttribute("AssociatedHeaderCellIds"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", "ColumnSpan", new DescriptionAttribute(SR.GetString("TableCellSettings_ColumnSpan_Property")), new DisplayNameAttribute("ColumnSpan"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", "FitText", new DescriptionAttribute(SR.GetString("TableCellSettings_FitText_Property")), new DisplayNameAttribute("FitText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", "FlowDirection", new DescriptionAttribute(SR.GetString("TableCellSettings_FlowDirection_Property")), new DisplayNameAttribute("FlowDirection"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", "HideMark", new DescriptionAttribute(SR.GetString("TableCellSettings_HideMark_Property")), new DisplayNameAttribute("HideMark"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", "PreferredWidth", new DescriptionAttribute(SR.GetString("TableCellSettings_PreferredWidth_Property")), new DisplayNameAttribute("PreferredWidth"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", "VerticalMerge", new DescriptionAttribute(SR.GetString("TableCellSettings_VerticalMerge_Property")), new DisplayNameAttribute("VerticalMerge"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableCellSettings", "BorderResolutionFlags", new DescriptionAttribute(SR.GetString("TableCellSettings_BorderResolutionFlags_Property")), new DisplayNameAttribute("BorderResolutionFlags"));
				#endregion //Synetors.Documents.RichText.TableCellSettings
				
				#region Synetors.Documents.RichText.TableRowSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableRowSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettings", "Height", new DescriptionAttribute(SR.GetString("TableRowSettings_Height_Property")), new DisplayNameAttribute("Height"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettings", "Hidden", new DescriptionAttribute(SR.GetString("TableRowSettings_Hidden_Property")), new DisplayNameAttribute("Hidden"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettings", "LeadingEmptyAreaPreferredWidth", new DescriptionAttribute(SR.GetString("TableRowSettings_LeadingEmptyAreaPreferredWidth_Property")), new DisplayNameAttribute("LeadingEmptyAreaPreferredWidth"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettings", "LeadingEmptyCellCount", new DescriptionAttribute(SR.GetString("TableRowSettings_LeadingEmptyCellCount_Property")), new DisplayNameAttribute("LeadingEmptyCellCount"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettings", "TrailingEmptyAreaPreferredWidth", new DescriptionAttribute(SR.GetString("TableRowSettings_TrailingEmptyAreaPreferredWidth_Property")), new DisplayNameAttribute("TrailingEmptyAreaPreferredWidth"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableRowSettings", "TrailingEmptyCellCount", new DescriptionAttribute(SR.GetString("TableRowSettings_TrailingEmptyCellCount_Property")), new DisplayNameAttribute("TrailingEmptyCellCount"));
				#endregion //Synetors.Documents.RichText.TableRowSettings
				
				#region Synetors.Documents.RichText.TableSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableSettings", "FloatingSettings", new DescriptionAttribute(SR.GetString("TableSettings_FloatingSettings_Property")), new DisplayNameAttribute("FloatingSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableSettings", "FlowDirection", new DescriptionAttribute(SR.GetString("TableSettings_FlowDirection_Property")), new DisplayNameAttribute("FlowDirection"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableSettings", "PreferredWidth", new DescriptionAttribute(SR.GetString("TableSettings_PreferredWidth_Property")), new DisplayNameAttribute("PreferredWidth"));
				#endregion //Synetors.Documents.RichText.TableSettings
				
				#region Synetors.Documents.RichText.TextFrameSettings

				type = typeAssembly.GetType("Synetors.Documents.RichText.TextFrameSettings");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", "AnchorLock", new DescriptionAttribute(SR.GetString("TextFrameSettings_AnchorLock_Property")), new DisplayNameAttribute("AnchorLock"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", "DropCap", new DescriptionAttribute(SR.GetString("TextFrameSettings_DropCap_Property")), new DisplayNameAttribute("DropCap"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", "DropCapLines", new DescriptionAttribute(SR.GetString("TextFrameSettings_DropCapLines_Property")), new DisplayNameAttribute("DropCapLines"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", "Height", new DescriptionAttribute(SR.GetString("TextFrameSettings_Height_Property")), new DisplayNameAttribute("Height"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", "HorizontalPadding", new DescriptionAttribute(SR.GetString("TextFrameSettings_HorizontalPadding_Property")), new DisplayNameAttribute("HorizontalPadding"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", "VerticalPadding", new DescriptionAttribute(SR.GetString("TextFrameSettings_VerticalPadding_Property")), new DisplayNameAttribute("VerticalPadding"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", "Width", new DescriptionAttribute(SR.GetString("TextFrameSettings_Width_Property")), new DisplayNameAttribute("Width"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TextFrameSettings", "Wrap", new DescriptionAttribute(SR.GetString("TextFrameSettings_Wrap_Property")), new DisplayNameAttribute("Wrap"));
				#endregion //Synetors.Documents.RichText.TextFrameSettings
				
				#region Synetors.Documents.RichText.CharacterStyle

				type = typeAssembly.GetType("Synetors.Documents.RichText.CharacterStyle");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterStyle", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.CharacterStyle", "CharacterSettings", new DescriptionAttribute(SR.GetString("CharacterStyle_CharacterSettings_Property")), new DisplayNameAttribute("CharacterSettings"));
				#endregion //Synetors.Documents.RichText.CharacterStyle
				
				#region Synetors.Documents.RichText.RichTextStyleBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextStyleBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "Aliases", new DescriptionAttribute(SR.GetString("RichTextStyleBase_Aliases_Property")), new DisplayNameAttribute("Aliases"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "AutoRedefine", new DescriptionAttribute(SR.GetString("RichTextStyleBase_AutoRedefine_Property")), new DisplayNameAttribute("AutoRedefine"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "BasedOn", new DescriptionAttribute(SR.GetString("RichTextStyleBase_BasedOn_Property")), new DisplayNameAttribute("BasedOn"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "DisplayMode", new DescriptionAttribute(SR.GetString("RichTextStyleBase_DisplayMode_Property")), new DisplayNameAttribute("DisplayMode"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "Id", new DescriptionAttribute(SR.GetString("RichTextStyleBase_Id_Property")), new DisplayNameAttribute("Id"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "IsCustom", new DescriptionAttribute(SR.GetString("RichTextStyleBase_IsCustom_Property")), new DisplayNameAttribute("IsCustom"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "IsDefault", new DescriptionAttribute(SR.GetString("RichTextStyleBase_IsDefault_Property")), new DisplayNameAttribute("IsDefault"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "IsLocked", new DescriptionAttribute(SR.GetString("RichTextStyleBase_IsLocked_Property")), new DisplayNameAttribute("IsLocked"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "IsPrimary", new DescriptionAttribute(SR.GetString("RichTextStyleBase_IsPrimary_Property")), new DisplayNameAttribute("IsPrimary"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "LinkedStyle", new DescriptionAttribute(SR.GetString("RichTextStyleBase_LinkedStyle_Property")), new DisplayNameAttribute("LinkedStyle"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "Name", new DescriptionAttribute(SR.GetString("RichTextStyleBase_Name_Property")), new DisplayNameAttribute("Name"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "SortPriority", new DescriptionAttribute(SR.GetString("RichTextStyleBase_SortPriority_Property")), new DisplayNameAttribute("SortPriority"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextStyleBase", "UnhideWhenUsed", new DescriptionAttribute(SR.GetString("RichTextStyleBase_UnhideWhenUsed_Property")), new DisplayNameAttribute("UnhideWhenUsed"));
				#endregion //Synetors.Documents.RichText.RichTextStyleBase
				
				#region Synetors.Documents.RichText.ListStyle

				type = typeAssembly.GetType("Synetors.Documents.RichText.ListStyle");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListStyle", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListStyle", "IsFirstLevelBullet", new DescriptionAttribute(SR.GetString("ListStyle_IsFirstLevelBullet_Property")), new DisplayNameAttribute("IsFirstLevelBullet"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ListStyle", "Template", new DescriptionAttribute(SR.GetString("ListStyle_Template_Property")), new DisplayNameAttribute("Template"));
				#endregion //Synetors.Documents.RichText.ListStyle
				
				#region Synetors.Documents.RichText.ParagraphStyle

				type = typeAssembly.GetType("Synetors.Documents.RichText.ParagraphStyle");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphStyle", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphStyle", "CharacterSettings", new DescriptionAttribute(SR.GetString("ParagraphStyle_CharacterSettings_Property")), new DisplayNameAttribute("CharacterSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphStyle", "NextParagraphStyleId", new DescriptionAttribute(SR.GetString("ParagraphStyle_NextParagraphStyleId_Property")), new DisplayNameAttribute("NextParagraphStyleId"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ParagraphStyle", "ParagraphSettings", new DescriptionAttribute(SR.GetString("ParagraphStyle_ParagraphSettings_Property")), new DisplayNameAttribute("ParagraphSettings"));
				#endregion //Synetors.Documents.RichText.ParagraphStyle
				
				#region Synetors.Documents.RichText.TableStyle

				type = typeAssembly.GetType("Synetors.Documents.RichText.TableStyle");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableStyle", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableStyle", "AreaSpecificSettings", new DescriptionAttribute(SR.GetString("TableStyle_AreaSpecificSettings_Property")), new DisplayNameAttribute("AreaSpecificSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableStyle", "ColumnsInBand", new DescriptionAttribute(SR.GetString("TableStyle_ColumnsInBand_Property")), new DisplayNameAttribute("ColumnsInBand"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.TableStyle", "RowsInBand", new DescriptionAttribute(SR.GetString("TableStyle_RowsInBand_Property")), new DisplayNameAttribute("RowsInBand"));
				#endregion //Synetors.Documents.RichText.TableStyle
				
				#region Synetors.Documents.RichText.RichTextDocument

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextDocument");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "DefaultAvailableStyles", new DescriptionAttribute(SR.GetString("RichTextDocument_DefaultAvailableStyles_Property")), new DisplayNameAttribute("DefaultAvailableStyles"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "AggregateOffsetCount", new DescriptionAttribute(SR.GetString("RichTextDocument_AggregateOffsetCount_Property")), new DisplayNameAttribute("AggregateOffsetCount"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "AvailableStyles", new DescriptionAttribute(SR.GetString("RichTextDocument_AvailableStyles_Property")), new DisplayNameAttribute("AvailableStyles"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "CurrentVersion", new DescriptionAttribute(SR.GetString("RichTextDocument_CurrentVersion_Property")), new DisplayNameAttribute("CurrentVersion"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "IsReadOnly", new DescriptionAttribute(SR.GetString("RichTextDocument_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "RootNode", new DescriptionAttribute(SR.GetString("RichTextDocument_RootNode_Property")), new DisplayNameAttribute("RootNode"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "UndoManager", new DescriptionAttribute(SR.GetString("RichTextDocument_UndoManager_Property")), new DisplayNameAttribute("UndoManager"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "UnsupportedContentHandlingMode", new DescriptionAttribute(SR.GetString("RichTextDocument_UnsupportedContentHandlingMode_Property")), new DisplayNameAttribute("UnsupportedContentHandlingMode"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "UnsupportedContentHighlightSettings", new DescriptionAttribute(SR.GetString("RichTextDocument_UnsupportedContentHighlightSettings_Property")), new DisplayNameAttribute("UnsupportedContentHighlightSettings"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextDocument", "UnsupportedContentMessage", new DescriptionAttribute(SR.GetString("RichTextDocument_UnsupportedContentMessage_Property")), new DisplayNameAttribute("UnsupportedContentMessage"));
				#endregion //Synetors.Documents.RichText.RichTextDocument
				
				#region Synetors.Documents.Resources

				type = typeAssembly.GetType("Synetors.Documents.Resources");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.Resources", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.Resources", "Customizer", new DescriptionAttribute(SR.GetString("Resources_Customizer_Property")), new DisplayNameAttribute("Customizer"));
				#endregion //Synetors.Documents.Resources
				
				#region Synetors.Documents.RichText.RichTextImageTransform

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextImageTransform");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextImageTransform", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextImageTransform", "StretchSize", new DescriptionAttribute(SR.GetString("RichTextImageTransform_StretchSize_Property")), new DisplayNameAttribute("StretchSize"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextImageTransform", "RotationAngle", new DescriptionAttribute(SR.GetString("RichTextImageTransform_RotationAngle_Property")), new DisplayNameAttribute("RotationAngle"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextImageTransform", "FlipHorizontally", new DescriptionAttribute(SR.GetString("RichTextImageTransform_FlipHorizontally_Property")), new DisplayNameAttribute("FlipHorizontally"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextImageTransform", "FlipVertically", new DescriptionAttribute(SR.GetString("RichTextImageTransform_FlipVertically_Property")), new DisplayNameAttribute("FlipVertically"));
				#endregion //Synetors.Documents.RichText.RichTextImageTransform
				
				#region Synetors.Documents.RichText.Serialization.ImageSerializationProvider

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.ImageSerializationProvider");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.ImageSerializationProvider", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.ImageSerializationProvider", "Instance", new DescriptionAttribute(SR.GetString("ImageSerializationProvider_Instance_Property")), new DisplayNameAttribute("Instance"));
				#endregion //Synetors.Documents.RichText.Serialization.ImageSerializationProvider
				
				#region Synetors.Documents.RichText.FindCriteria

				type = typeAssembly.GetType("Synetors.Documents.RichText.FindCriteria");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindCriteria", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindCriteria", "CaseSensitive", new DescriptionAttribute(SR.GetString("FindCriteria_CaseSensitive_Property")), new DisplayNameAttribute("CaseSensitive"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindCriteria", "Operator", new DescriptionAttribute(SR.GetString("FindCriteria_Operator_Property")), new DisplayNameAttribute("Operator"));
				#endregion //Synetors.Documents.RichText.FindCriteria
				
				#region Synetors.Documents.RichText.FindResult

				type = typeAssembly.GetType("Synetors.Documents.RichText.FindResult");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindResult", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindResult", "HasMatch", new DescriptionAttribute(SR.GetString("FindResult_HasMatch_Property")), new DisplayNameAttribute("HasMatch"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindResult", "MatchCount", new DescriptionAttribute(SR.GetString("FindResult_MatchCount_Property")), new DisplayNameAttribute("MatchCount"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindResult", "Matches", new DescriptionAttribute(SR.GetString("FindResult_Matches_Property")), new DisplayNameAttribute("Matches"));
				#endregion //Synetors.Documents.RichText.FindResult
				
				#region Synetors.Documents.RichText.ReplaceResult

				type = typeAssembly.GetType("Synetors.Documents.RichText.ReplaceResult");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ReplaceResult", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ReplaceResult", "Replacements", new DescriptionAttribute(SR.GetString("ReplaceResult_Replacements_Property")), new DisplayNameAttribute("Replacements"));
				#endregion //Synetors.Documents.RichText.ReplaceResult
				
				#region Synetors.Documents.RichText.Replacement

				type = typeAssembly.GetType("Synetors.Documents.RichText.Replacement");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Replacement", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Replacement", "Match", new DescriptionAttribute(SR.GetString("Replacement_Match_Property")), new DisplayNameAttribute("Match"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Replacement", "ReplacementText", new DescriptionAttribute(SR.GetString("Replacement_ReplacementText_Property")), new DisplayNameAttribute("ReplacementText"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Replacement", "ReplacementContent", new DescriptionAttribute(SR.GetString("Replacement_ReplacementContent_Property")), new DisplayNameAttribute("ReplacementContent"));
				#endregion //Synetors.Documents.RichText.Replacement
				
				#region Synetors.Documents.RichText.FindMatch

				type = typeAssembly.GetType("Synetors.Documents.RichText.FindMatch");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindMatch", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindMatch", "Span", new DescriptionAttribute(SR.GetString("FindMatch_Span_Property")), new DisplayNameAttribute("Span"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.FindMatch", "Text", new DescriptionAttribute(SR.GetString("FindMatch_Text_Property")), new DisplayNameAttribute("Text"));
				#endregion //Synetors.Documents.RichText.FindMatch
				
				#region Synetors.Documents.RichText.ColorInfoConverter

				type = typeAssembly.GetType("Synetors.Documents.RichText.ColorInfoConverter");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.ColorInfoConverter", toolboxBrowsableAttributes );
				#endregion //Synetors.Documents.RichText.ColorInfoConverter
				
				#region Synetors.Documents.RichText.DocumentProperties

				type = typeAssembly.GetType("Synetors.Documents.RichText.DocumentProperties");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Author", new DescriptionAttribute(SR.GetString("DocumentProperties_Author_Property")), new DisplayNameAttribute("Author"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Category", new DescriptionAttribute(SR.GetString("DocumentProperties_Category_Property")), new DisplayNameAttribute("Category"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Comments", new DescriptionAttribute(SR.GetString("DocumentProperties_Comments_Property")), new DisplayNameAttribute("Comments"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Company", new DescriptionAttribute(SR.GetString("DocumentProperties_Company_Property")), new DisplayNameAttribute("Company"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Keywords", new DescriptionAttribute(SR.GetString("DocumentProperties_Keywords_Property")), new DisplayNameAttribute("Keywords"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Manager", new DescriptionAttribute(SR.GetString("DocumentProperties_Manager_Property")), new DisplayNameAttribute("Manager"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Status", new DescriptionAttribute(SR.GetString("DocumentProperties_Status_Property")), new DisplayNameAttribute("Status"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Subject", new DescriptionAttribute(SR.GetString("DocumentProperties_Subject_Property")), new DisplayNameAttribute("Subject"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Title", new DescriptionAttribute(SR.GetString("DocumentProperties_Title_Property")), new DisplayNameAttribute("Title"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "LastModifiedBy", new DescriptionAttribute(SR.GetString("DocumentProperties_LastModifiedBy_Property")), new DisplayNameAttribute("LastModifiedBy"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "Created", new DescriptionAttribute(SR.GetString("DocumentProperties_Created_Property")), new DisplayNameAttribute("Created"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.DocumentProperties", "LastModified", new DescriptionAttribute(SR.GetString("DocumentProperties_LastModified_Property")), new DisplayNameAttribute("LastModified"));
				#endregion //Synetors.Documents.RichText.DocumentProperties
				
				#region Synetors.Documents.RichText.RichTextSettingsBase

				type = typeAssembly.GetType("Synetors.Documents.RichText.RichTextSettingsBase");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextSettingsBase", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.RichTextSettingsBase", "IsShared", new DescriptionAttribute(SR.GetString("RichTextSettingsBase_IsShared_Property")), new DisplayNameAttribute("IsShared"));
				#endregion //Synetors.Documents.RichText.RichTextSettingsBase
				
				#region Synetors.Documents.RichText.Serialization.DocumentLoadErrorEventArgs

				type = typeAssembly.GetType("Synetors.Documents.RichText.Serialization.DocumentLoadErrorEventArgs");
                toolboxBrowsableAttributes = ConstructToolboxBrowsableAttribute(devenv, applyBrowsable, true, false, "".Length > 0);
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.DocumentLoadErrorEventArgs", toolboxBrowsableAttributes );
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.DocumentLoadErrorEventArgs", "Description", new DescriptionAttribute(SR.GetString("DocumentLoadErrorEventArgs_Description_Property")), new DisplayNameAttribute("Description"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.DocumentLoadErrorEventArgs", "Exception", new DescriptionAttribute(SR.GetString("DocumentLoadErrorEventArgs_Exception_Property")), new DisplayNameAttribute("Exception"));
				DesignMetadataHelper.AddCustomAttributes(builder, "Synetors.Documents.RichText.Serialization.DocumentLoadErrorEventArgs", "RethrowException", new DescriptionAttribute(SR.GetString("DocumentLoadErrorEventArgs_RethrowException_Property")), new DisplayNameAttribute("RethrowException"));
				#endregion //Synetors.Documents.RichText.Serialization.DocumentLoadErrorEventArgs
				AddCustomAttributes(builder);
				return builder.CreateTable();
			}
		}
	}
}
