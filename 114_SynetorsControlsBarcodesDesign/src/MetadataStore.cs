/*
 * Builds the design-time metadata table that a XAML designer host requests for the barcode
 * controls assembly. It attaches toolbox visibility, toolbox categories, property descriptions,
 * display names and property-grid categories to the assembly's types. The single property getter
 * checks the host process name once, then walks the types one block at a time, resolving each by
 * its full name from the assembly that holds XamBarcode. Each block first sets toolbox attributes,
 * then registers per-property attributes whose text comes from SR resource keys built from the
 * type and property names. Every read of the getter starts a fresh builder and returns a newly
 * created table.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Barcodes;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;
using System.Diagnostics;
using System.Reflection;
namespace Synetors.Controls.BarcodesDesign
{
/// <summary>
/// Implements IProvideAttributeTable, so the designer reads this metadata through the
/// AttributeTable property instead of from attributes declared on the control types. The class has
/// no fields, so no state carries over between reads.
/// </summary>
internal class MetadataStore : IProvideAttributeTable
{
		#region IProvideAttributeTable implementation

		/// <summary>
		/// The entry point for registering metadata with Visual Studio.
		/// </summary>
		public AttributeTable AttributeTable
		{
			// Nothing is cached. Each read repeats the process check, fetches every resource
			// string again and rebuilds the whole table, so repeated reads give separate tables
			// built the same way.
			get
			{
				// inspect if this is running inside Visual Studio and set a flag to be used
				// to enable/disable the asset libraries for the controls
				bool runsInVisualStudio = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
				// The builder collects every AddCustomAttributes call below. The registrations
				// reach the designer only through the CreateTable call at the end, so every
				// registration has to come before that return.
				AttributeTableBuilder builder = new AttributeTableBuilder();
				// typeof(XamBarcode) serves only to reach its assembly. The variable is
				// overwritten straight away, and every later type is looked up by name in that
				// same assembly.
				Type type=typeof(Synetors.Controls.Barcodes.XamBarcode);
		// Assembly.GetType(string) returns null when no type has exactly that full name. Each
		// namespace-qualified string below must therefore be kept in step with any rename or move
		// of the matching class.
		Assembly assembly=type.Assembly;
		
		// Public barcode controls use this first toolbox pattern. They are browsable when the
		// module name check matched, otherwise only when the BarcodesAssetLibrary resource is
		// non-empty, and they are filed under that resource's text as their toolbox category. The
		// check uses string.Equals, which is ordinal and case-sensitive, so only an exact
		// "devenv.exe" sets the flag. Example: with the flag true, || short-circuits and the
		// resource never decides visibility; in another host with an empty resource, the control
		// is not browsable.
		type = assembly.GetType("Synetors.Controls.Barcodes.XamInterleaved2Of5Barcode");

		//* Toolbox attribute to assign classes to asset library
		builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
			
		// Per-property registrations follow one scheme: the description comes from the key
		// Type_Property_Property, the display name is the literal property name, and the category
		// comes from Type_Properties. Here the keys are
		// XamInterleaved2Of5Barcode_ShouldGenerateChecksum_Property and
		// XamInterleaved2Of5Barcode_Properties. The property name string must match the member
		// name on the control exactly.
		builder.AddCustomAttributes(type, "ShouldGenerateChecksum", new DescriptionAttribute(SR.GetString("XamInterleaved2Of5Barcode_ShouldGenerateChecksum_Property")),
									new DisplayNameAttribute("ShouldGenerateChecksum"),
									new CategoryAttribute(SR.GetString("XamInterleaved2Of5Barcode_Properties")));

		// ShowText is registered separately for each type that lists it, each time with
		// type-prefixed resource keys, so the same property name can carry a different description
		// per barcode type.
		builder.AddCustomAttributes(type, "ShowText", new DescriptionAttribute(SR.GetString("XamInterleaved2Of5Barcode_ShowText_Property")),
									new DisplayNameAttribute("ShowText"),
									new CategoryAttribute(SR.GetString("XamInterleaved2Of5Barcode_Properties")));

        // Second toolbox pattern: only a ToolboxBrowsableAttribute is added, with no
        // ToolboxCategoryAttribute, and its argument reads no SR resource. Each block must
        // reassign type before its own calls; otherwise its attributes would land on the type from
        // the previous block.
        type = assembly.GetType("Synetors.Controls.Barcodes.XamGridBarcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

		// The three XamGridBarcode entries share the XamGridBarcode_Properties key, so they are
		// grouped under whatever single category name that resource resolves to.
		builder.AddCustomAttributes(type, "BarsFillMode", new DescriptionAttribute(SR.GetString("XamGridBarcode_BarsFillMode_Property")),
									new DisplayNameAttribute("BarsFillMode"),
									new CategoryAttribute(SR.GetString("XamGridBarcode_Properties")));

		builder.AddCustomAttributes(type, "WidthToHeightRatio", new DescriptionAttribute(SR.GetString("XamGridBarcode_WidthToHeightRatio_Property")),
									new DisplayNameAttribute("WidthToHeightRatio"),
									new CategoryAttribute(SR.GetString("XamGridBarcode_Properties")));

		builder.AddCustomAttributes(type, "XDimension", new DescriptionAttribute(SR.GetString("XamGridBarcode_XDimension_Property")),
									new DisplayNameAttribute("XDimension"),
									new CategoryAttribute(SR.GetString("XamGridBarcode_Properties")));

        // XamBarcode also takes the second pattern, so unlike the concrete barcode controls it
        // gets no asset library category. Its four properties are described under XamBarcode_
        // keys.
        type = assembly.GetType("Synetors.Controls.Barcodes.XamBarcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

		// IsValid, Data, ErrorMessageText and Stretch are registered on the XamBarcode type
		// itself, not repeated under each concrete barcode type's keys.
		builder.AddCustomAttributes(type, "IsValid", new DescriptionAttribute(SR.GetString("XamBarcode_IsValid_Property")),
									new DisplayNameAttribute("IsValid"),
									new CategoryAttribute(SR.GetString("XamBarcode_Properties")));

		builder.AddCustomAttributes(type, "Data", new DescriptionAttribute(SR.GetString("XamBarcode_Data_Property")),
									new DisplayNameAttribute("Data"),
									new CategoryAttribute(SR.GetString("XamBarcode_Properties")));

		builder.AddCustomAttributes(type, "ErrorMessageText", new DescriptionAttribute(SR.GetString("XamBarcode_ErrorMessageText_Property")),
									new DisplayNameAttribute("ErrorMessageText"),
									new CategoryAttribute(SR.GetString("XamBarcode_Properties")));

		builder.AddCustomAttributes(type, "Stretch", new DescriptionAttribute(SR.GetString("XamBarcode_Stretch_Property")),
									new DisplayNameAttribute("Stretch"),
									new CategoryAttribute(SR.GetString("XamBarcode_Properties")));

        // XamGs1DataBarBarcode returns to the first pattern and registers CodeType and ShowText
        // under its own key prefix.
        type = assembly.GetType("Synetors.Controls.Barcodes.XamGs1DataBarBarcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

		builder.AddCustomAttributes(type, "CodeType", new DescriptionAttribute(SR.GetString("XamGs1DataBarBarcode_CodeType_Property")),
									new DisplayNameAttribute("CodeType"),
									new CategoryAttribute(SR.GetString("XamGs1DataBarBarcode_Properties")));

		builder.AddCustomAttributes(type, "ShowText", new DescriptionAttribute(SR.GetString("XamGs1DataBarBarcode_ShowText_Property")),
									new DisplayNameAttribute("ShowText"),
									new CategoryAttribute(SR.GetString("XamGs1DataBarBarcode_Properties")));

        // XamPdf417Barcode registers six properties, as many as XamQRCodeBarcode. Example: Rows
        // takes its description from XamPdf417Barcode_Rows_Property and its category from
        // XamPdf417Barcode_Properties.
        type = assembly.GetType("Synetors.Controls.Barcodes.XamPdf417Barcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

		builder.AddCustomAttributes(type, "Rows", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_Rows_Property")),
									new DisplayNameAttribute("Rows"),
									new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));

		builder.AddCustomAttributes(type, "Columns", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_Columns_Property")),
									new DisplayNameAttribute("Columns"),
									new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));

		// ErrorCorrectionLevel and EncodingMode also appear on XamQRCodeBarcode, and the type
		// prefix in each key keeps their descriptions independent.
		builder.AddCustomAttributes(type, "ErrorCorrectionLevel", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_ErrorCorrectionLevel_Property")),
									new DisplayNameAttribute("ErrorCorrectionLevel"),
									new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));

		builder.AddCustomAttributes(type, "AspectRatio", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_AspectRatio_Property")),
									new DisplayNameAttribute("AspectRatio"),
									new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));

		builder.AddCustomAttributes(type, "UseMinimumErrorCorrectionLevel", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_UseMinimumErrorCorrectionLevel_Property")),
									new DisplayNameAttribute("UseMinimumErrorCorrectionLevel"),
									new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));

		builder.AddCustomAttributes(type, "EncodingMode", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_EncodingMode_Property")),
									new DisplayNameAttribute("EncodingMode"),
									new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));

        // Gf256 gets only the second toolbox pattern and no property entries.
        type = assembly.GetType("Synetors.Controls.Barcodes.Gf256");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

        type = assembly.GetType("Synetors.Controls.Barcodes.GfArithmetics");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

		// GfInstance gets a description and a display name but no CategoryAttribute, so no
		// category is supplied for it here.
		builder.AddCustomAttributes(type, "GfInstance", new DescriptionAttribute(SR.GetString("GfArithmetics_GfInstance_Property")),
									new DisplayNameAttribute("GfInstance"));

        // XamRoyalMailBarcode uses the first pattern and registers only ShowText.
        type = assembly.GetType("Synetors.Controls.Barcodes.XamRoyalMailBarcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

		builder.AddCustomAttributes(type, "ShowText", new DescriptionAttribute(SR.GetString("XamRoyalMailBarcode_ShowText_Property")),
									new DisplayNameAttribute("ShowText"),
									new CategoryAttribute(SR.GetString("XamRoyalMailBarcode_Properties")));

        // XamQRCodeBarcode uses the first pattern, and its six properties all share the
        // XamQRCodeBarcode_Properties category key.
        type = assembly.GetType("Synetors.Controls.Barcodes.XamQRCodeBarcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

		builder.AddCustomAttributes(type, "ErrorCorrectionLevel", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_ErrorCorrectionLevel_Property")),
									new DisplayNameAttribute("ErrorCorrectionLevel"),
									new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));

		builder.AddCustomAttributes(type, "SizeVersion", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_SizeVersion_Property")),
									new DisplayNameAttribute("SizeVersion"),
									new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));

		builder.AddCustomAttributes(type, "EncodingMode", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_EncodingMode_Property")),
									new DisplayNameAttribute("EncodingMode"),
									new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));

		builder.AddCustomAttributes(type, "EciNumber", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_EciNumber_Property")),
									new DisplayNameAttribute("EciNumber"),
									new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));

		builder.AddCustomAttributes(type, "Fnc1Mode", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_Fnc1Mode_Property")),
									new DisplayNameAttribute("Fnc1Mode"),
									new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));
		
		builder.AddCustomAttributes(type, "ApplicationIndicator", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_ApplicationIndicator_Property")),
									new DisplayNameAttribute("ApplicationIndicator"),
									new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));

        // This lookup string includes the AutomationPeers namespace segment, which must match
        // where the peer class lives. Its Barcode, IsReadOnly and Value entries each get a
        // description and a category, the same as the controls' entries.
        type = assembly.GetType("Synetors.Controls.Barcodes.AutomationPeers.XamBarcodeAutomationPeer");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

		builder.AddCustomAttributes(type, "Barcode", new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_Barcode_Property")),
									new DisplayNameAttribute("Barcode"),
									new CategoryAttribute(SR.GetString("XamBarcodeAutomationPeer_Properties")));

		builder.AddCustomAttributes(type, "IsReadOnly", new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_IsReadOnly_Property")),
									new DisplayNameAttribute("IsReadOnly"),
									new CategoryAttribute(SR.GetString("XamBarcodeAutomationPeer_Properties")));

		builder.AddCustomAttributes(type, "Value", new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_Value_Property")),
									new DisplayNameAttribute("Value"),
									new CategoryAttribute(SR.GetString("XamBarcodeAutomationPeer_Properties")));

        // ResourceHelper gets only the second toolbox pattern and registers no properties.
        type = assembly.GetType("Synetors.Controls.Barcodes.ResourceHelper");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

        type = assembly.GetType("Synetors.Controls.Barcodes.Module");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

		// Row, Column, RowSpan and ColSpan, like GfInstance, carry a description and a display
		// name without a category.
		builder.AddCustomAttributes(type, "Row", new DescriptionAttribute(SR.GetString("Module_Row_Property")),
									new DisplayNameAttribute("Row"));

		builder.AddCustomAttributes(type, "Column", new DescriptionAttribute(SR.GetString("Module_Column_Property")),
									new DisplayNameAttribute("Column"));

		builder.AddCustomAttributes(type, "RowSpan", new DescriptionAttribute(SR.GetString("Module_RowSpan_Property")),
									new DisplayNameAttribute("RowSpan"));

		builder.AddCustomAttributes(type, "ColSpan", new DescriptionAttribute(SR.GetString("Module_ColSpan_Property")),
									new DisplayNameAttribute("ColSpan"));

        // Third toolbox pattern, for supporting controls: browsable only when the module name
        // check did not match and the BarcodesSupportingControlsAssetLibrary resource is
        // non-empty, and filed under that resource's text. Example: with the flag true, &&
        // short-circuits and the control is not browsable; in another host with a non-empty
        // resource, it is browsable.
        type = assembly.GetType("Synetors.Controls.Barcodes.BarcodeGrid");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty(SR.GetString("BarcodesSupportingControlsAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesSupportingControlsAssetLibrary")));

		// ColumnsDefinition and RowsDefinition get descriptions and display names but no
		// CategoryAttribute.
		builder.AddCustomAttributes(type, "ColumnsDefinition", new DescriptionAttribute(SR.GetString("BarcodeGrid_ColumnsDefinition_Property")),
									new DisplayNameAttribute("ColumnsDefinition"));

		builder.AddCustomAttributes(type, "RowsDefinition", new DescriptionAttribute(SR.GetString("BarcodeGrid_RowsDefinition_Property")),
									new DisplayNameAttribute("RowsDefinition"));

        type = assembly.GetType("Synetors.Controls.Barcodes.XamMaxiCodeBarcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

		// Mode, PostalCode, ServiceClass and Country share the XamMaxiCodeBarcode_Properties
		// category key.
		builder.AddCustomAttributes(type, "Mode", new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_Mode_Property")),
									new DisplayNameAttribute("Mode"),
									new CategoryAttribute(SR.GetString("XamMaxiCodeBarcode_Properties")));

		builder.AddCustomAttributes(type, "PostalCode", new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_PostalCode_Property")),
									new DisplayNameAttribute("PostalCode"),
									new CategoryAttribute(SR.GetString("XamMaxiCodeBarcode_Properties")));

		builder.AddCustomAttributes(type, "ServiceClass", new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_ServiceClass_Property")),
									new DisplayNameAttribute("ServiceClass"),
									new CategoryAttribute(SR.GetString("XamMaxiCodeBarcode_Properties")));

		builder.AddCustomAttributes(type, "Country", new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_Country_Property")),
									new DisplayNameAttribute("Country"),
									new CategoryAttribute(SR.GetString("XamMaxiCodeBarcode_Properties")));

        // XamEanUpcBarcode has the same two-property shape as XamGs1DataBarBarcode and
        // XamCode128Barcode: CodeType and ShowText under type-prefixed keys.
        type = assembly.GetType("Synetors.Controls.Barcodes.XamEanUpcBarcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

		builder.AddCustomAttributes(type, "CodeType", new DescriptionAttribute(SR.GetString("XamEanUpcBarcode_CodeType_Property")),
									new DisplayNameAttribute("CodeType"),
									new CategoryAttribute(SR.GetString("XamEanUpcBarcode_Properties")));

		builder.AddCustomAttributes(type, "ShowText", new DescriptionAttribute(SR.GetString("XamEanUpcBarcode_ShowText_Property")),
									new DisplayNameAttribute("ShowText"),
									new CategoryAttribute(SR.GetString("XamEanUpcBarcode_Properties")));

        type = assembly.GetType("Synetors.Controls.Barcodes.XamCode39Barcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

		// XamCode39Barcode and XamInterleaved2Of5Barcode are the only types here that register
		// ShouldGenerateChecksum. Each uses its own description key.
		builder.AddCustomAttributes(type, "Extended", new DescriptionAttribute(SR.GetString("XamCode39Barcode_Extended_Property")),
									new DisplayNameAttribute("Extended"),
									new CategoryAttribute(SR.GetString("XamCode39Barcode_Properties")));

		builder.AddCustomAttributes(type, "ShouldGenerateChecksum", new DescriptionAttribute(SR.GetString("XamCode39Barcode_ShouldGenerateChecksum_Property")),
									new DisplayNameAttribute("ShouldGenerateChecksum"),
									new CategoryAttribute(SR.GetString("XamCode39Barcode_Properties")));

		builder.AddCustomAttributes(type, "ShowText", new DescriptionAttribute(SR.GetString("XamCode39Barcode_ShowText_Property")),
									new DisplayNameAttribute("ShowText"),
									new CategoryAttribute(SR.GetString("XamCode39Barcode_Properties")));

        // DataChangedEventArgs gets the second toolbox pattern plus a NewData entry without a
        // category.
        type = assembly.GetType("Synetors.Controls.Barcodes.DataChangedEventArgs");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

		builder.AddCustomAttributes(type, "NewData", new DescriptionAttribute(SR.GetString("DataChangedEventArgs_NewData_Property")),
									new DisplayNameAttribute("NewData"));

        // Code39Encoder gets only the second toolbox pattern.
        type = assembly.GetType("Synetors.Controls.Barcodes.Code39Encoder");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

        type = assembly.GetType("Synetors.Controls.Barcodes.XamCode128Barcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

		builder.AddCustomAttributes(type, "CodeType", new DescriptionAttribute(SR.GetString("XamCode128Barcode_CodeType_Property")),
									new DisplayNameAttribute("CodeType"),
									new CategoryAttribute(SR.GetString("XamCode128Barcode_Properties")));

		builder.AddCustomAttributes(type, "ShowText", new DescriptionAttribute(SR.GetString("XamCode128Barcode_ShowText_Property")),
									new DisplayNameAttribute("ShowText"),
									new CategoryAttribute(SR.GetString("XamCode128Barcode_Properties")));

        // MaxiCodeModulesPanel uses the third pattern, as BarcodeGrid does, and registers no
        // property entries.
        type = assembly.GetType("Synetors.Controls.Barcodes.MaxiCodeModulesPanel");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty(SR.GetString("BarcodesSupportingControlsAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesSupportingControlsAssetLibrary")));

        // XamIntelligentMailBarcode uses the first pattern, but no property entries are added for
        // it here.
        type = assembly.GetType("Synetors.Controls.Barcodes.XamIntelligentMailBarcode");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
					new ToolboxBrowsableAttribute(runsInVisualStudio || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))),
					new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));

        // Gs1Helper and Gf64 close the list with only the second toolbox pattern. The blocks do
        // not depend on one another, so a new type can be added anywhere as long as it starts by
        // reassigning type.
        type = assembly.GetType("Synetors.Controls.Barcodes.Gs1Helper");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

        type = assembly.GetType("Synetors.Controls.Barcodes.Gf64");

        //* Toolbox attribute to assign classes to asset library
        builder.AddCustomAttributes(type,
                    new ToolboxBrowsableAttribute(!runsInVisualStudio && !string.IsNullOrEmpty("")));

				// Turns every registration collected above into the table returned to the
				// designer. Each read of the property produces its own new table.
				return builder.CreateTable();
			}
        }

		#endregion
	}
}
