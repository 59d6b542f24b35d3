/*
 * Builds the design-time metadata for the barcode controls assembly as an attribute table, which a
 * designer host reads through IProvideAttributeTable. The single getter first checks whether the
 * current process's main module is devenv.exe. It then walks a fixed list of type names, resolving
 * each one in the assembly that holds XamBarcode. Each type gets a toolbox visibility attribute,
 * and some also get a toolbox category. Selected properties get a localized description, a display
 * name and, on the types that also receive telemetry attributes, a category attribute that carries
 * the assembly and the short type name.
 */
namespace Synetors.Controls.BarcodesDesign
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Resources;
    using Synetors.Controls.Barcodes;
    using Microsoft.Windows.Design;
    using Microsoft.Windows.Design.Metadata;

    /// <summary>
    /// Has no fields, so the table it returns depends only on the host process name and on the SR
    /// resource strings at the moment of the call.
    /// </summary>
    internal class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// The designer host reads this IProvideAttributeTable member and merges the returned
        /// attributes into its view of the listed control types.
        /// </summary>
        public AttributeTable AttributeTable
        {
            // Builds a fresh table on every read, with no caching. Two reads run every type
            // lookup, every resource fetch and the SendWebRequest call twice.
            get
            {
                // flag is true only when the main module name is exactly devenv.exe. String.Equals
                // here is ordinal and case-sensitive, so a module reported as DEVENV.EXE leaves
                // flag false. Every ToolboxBrowsableAttribute below that uses flag depends on this
                // one value.
                bool flag = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                // Collects every registration made below. Nothing reaches the designer until
                // CreateTable runs at the end of the getter.
                AttributeTableBuilder builder = new AttributeTableBuilder();
                // This type is used only to find its assembly. The variable is then reused, and
                // each later block overwrites it with the next type it resolves.
                Type type = typeof(XamBarcode);
                // Every later type is looked up by full name in this same assembly. The assembly
                // is also passed to RequestData and to each CategoryAttributeAnalytics.
                Assembly assembly = type.Assembly;
                // Runs once per read of the property, before any type is registered. RequestData
                // pairs the control assembly with the text Read attributes.
                Utility.SendWebRequest(new RequestData(assembly, "Read attributes"));
                // Assembly.GetType with a name string returns null when no type of that name
                // exists. A renamed or moved class is therefore not caught at compile time, and
                // each full name, namespace included, must match the class exactly.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamInterleaved2Of5Barcode");
                // Barcode controls use flag OR a non-empty BarcodesAssetLibrary string. Example:
                // with flag true they are browsable whatever the string holds; with flag false and
                // the string "X" they are browsable under category X; with flag false and an empty
                // string they are hidden.
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                // Runs after the class-level attributes for the same type. The sequence of
                // browsable, category, telemetry and then properties repeats for each barcode
                // control below.
                Utility.AddTelemetryAttributes(builder, type);
                // Each property entry has a fixed shape. The description comes from a key of the
                // form Type_Property_Property, the display name equals the property name, and the
                // category object is built from the Type_Properties string plus the assembly and
                // the short type name. The property is named by string, so the compiler does not
                // check it against the real member.
                builder.AddCustomAttributes(type, "ShouldGenerateChecksum", new Attribute[] { new DescriptionAttribute(SR.GetString("XamInterleaved2Of5Barcode_ShouldGenerateChecksum_Property")), new DisplayNameAttribute("ShouldGenerateChecksum"), new CategoryAttributeAnalytics(SR.GetString("XamInterleaved2Of5Barcode_Properties"), assembly, "XamInterleaved2Of5Barcode") });
                builder.AddCustomAttributes(type, "ShowText", new Attribute[] { new DescriptionAttribute(SR.GetString("XamInterleaved2Of5Barcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttributeAnalytics(SR.GetString("XamInterleaved2Of5Barcode_Properties"), assembly, "XamInterleaved2Of5Barcode") });
                // XamGridBarcode gets a browsable attribute but no ToolboxCategoryAttribute, and
                // it still receives telemetry and categorized properties.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamGridBarcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                Utility.AddTelemetryAttributes(builder, type);
                // BarsFillMode, WidthToHeightRatio and XDimension all pass the same
                // XamGridBarcode_Properties string as their category.
                builder.AddCustomAttributes(type, "BarsFillMode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamGridBarcode_BarsFillMode_Property")), new DisplayNameAttribute("BarsFillMode"), new CategoryAttributeAnalytics(SR.GetString("XamGridBarcode_Properties"), assembly, "XamGridBarcode") });
                builder.AddCustomAttributes(type, "WidthToHeightRatio", new Attribute[] { new DescriptionAttribute(SR.GetString("XamGridBarcode_WidthToHeightRatio_Property")), new DisplayNameAttribute("WidthToHeightRatio"), new CategoryAttributeAnalytics(SR.GetString("XamGridBarcode_Properties"), assembly, "XamGridBarcode") });
                builder.AddCustomAttributes(type, "XDimension", new Attribute[] { new DescriptionAttribute(SR.GetString("XamGridBarcode_XDimension_Property")), new DisplayNameAttribute("XDimension"), new CategoryAttributeAnalytics(SR.GetString("XamGridBarcode_Properties"), assembly, "XamGridBarcode") });
                // Resolved again by full name. Its four properties are registered under the
                // XamBarcode_Properties category key.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamBarcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                Utility.AddTelemetryAttributes(builder, type);
                // Adding a property means adding one more line of this shape plus its description
                // key, Type_Name_Property. The category key, Type_Properties, is shared by every
                // property of the type.
                builder.AddCustomAttributes(type, "IsValid", new Attribute[] { new DescriptionAttribute(SR.GetString("XamBarcode_IsValid_Property")), new DisplayNameAttribute("IsValid"), new CategoryAttributeAnalytics(SR.GetString("XamBarcode_Properties"), assembly, "XamBarcode") });
                builder.AddCustomAttributes(type, "Data", new Attribute[] { new DescriptionAttribute(SR.GetString("XamBarcode_Data_Property")), new DisplayNameAttribute("Data"), new CategoryAttributeAnalytics(SR.GetString("XamBarcode_Properties"), assembly, "XamBarcode") });
                builder.AddCustomAttributes(type, "ErrorMessageText", new Attribute[] { new DescriptionAttribute(SR.GetString("XamBarcode_ErrorMessageText_Property")), new DisplayNameAttribute("ErrorMessageText"), new CategoryAttributeAnalytics(SR.GetString("XamBarcode_Properties"), assembly, "XamBarcode") });
                builder.AddCustomAttributes(type, "Stretch", new Attribute[] { new DescriptionAttribute(SR.GetString("XamBarcode_Stretch_Property")), new DisplayNameAttribute("Stretch"), new CategoryAttributeAnalytics(SR.GetString("XamBarcode_Properties"), assembly, "XamBarcode") });
                // XamGs1DataBarBarcode follows the full barcode pattern: asset-library visibility
                // rule, toolbox category, telemetry, then CodeType and ShowText.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamGs1DataBarBarcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                builder.AddCustomAttributes(type, "CodeType", new Attribute[] { new DescriptionAttribute(SR.GetString("XamGs1DataBarBarcode_CodeType_Property")), new DisplayNameAttribute("CodeType"), new CategoryAttributeAnalytics(SR.GetString("XamGs1DataBarBarcode_Properties"), assembly, "XamGs1DataBarBarcode") });
                builder.AddCustomAttributes(type, "ShowText", new Attribute[] { new DescriptionAttribute(SR.GetString("XamGs1DataBarBarcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttributeAnalytics(SR.GetString("XamGs1DataBarBarcode_Properties"), assembly, "XamGs1DataBarBarcode") });
                // XamPdf417Barcode registers six properties, all under the
                // XamPdf417Barcode_Properties category key.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamPdf417Barcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                // ErrorCorrectionLevel and EncodingMode also exist on XamQRCodeBarcode further
                // down. Because every key is prefixed with the type name, the two sets of resource
                // strings stay separate.
                builder.AddCustomAttributes(type, "Rows", new Attribute[] { new DescriptionAttribute(SR.GetString("XamPdf417Barcode_Rows_Property")), new DisplayNameAttribute("Rows"), new CategoryAttributeAnalytics(SR.GetString("XamPdf417Barcode_Properties"), assembly, "XamPdf417Barcode") });
                builder.AddCustomAttributes(type, "Columns", new Attribute[] { new DescriptionAttribute(SR.GetString("XamPdf417Barcode_Columns_Property")), new DisplayNameAttribute("Columns"), new CategoryAttributeAnalytics(SR.GetString("XamPdf417Barcode_Properties"), assembly, "XamPdf417Barcode") });
                builder.AddCustomAttributes(type, "ErrorCorrectionLevel", new Attribute[] { new DescriptionAttribute(SR.GetString("XamPdf417Barcode_ErrorCorrectionLevel_Property")), new DisplayNameAttribute("ErrorCorrectionLevel"), new CategoryAttributeAnalytics(SR.GetString("XamPdf417Barcode_Properties"), assembly, "XamPdf417Barcode") });
                builder.AddCustomAttributes(type, "AspectRatio", new Attribute[] { new DescriptionAttribute(SR.GetString("XamPdf417Barcode_AspectRatio_Property")), new DisplayNameAttribute("AspectRatio"), new CategoryAttributeAnalytics(SR.GetString("XamPdf417Barcode_Properties"), assembly, "XamPdf417Barcode") });
                builder.AddCustomAttributes(type, "UseMinimumErrorCorrectionLevel", new Attribute[] { new DescriptionAttribute(SR.GetString("XamPdf417Barcode_UseMinimumErrorCorrectionLevel_Property")), new DisplayNameAttribute("UseMinimumErrorCorrectionLevel"), new CategoryAttributeAnalytics(SR.GetString("XamPdf417Barcode_Properties"), assembly, "XamPdf417Barcode") });
                builder.AddCustomAttributes(type, "EncodingMode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamPdf417Barcode_EncodingMode_Property")), new DisplayNameAttribute("EncodingMode"), new CategoryAttributeAnalytics(SR.GetString("XamPdf417Barcode_Properties"), assembly, "XamPdf417Barcode") });
                // Gf256 gets only a browsable attribute: no toolbox category, no telemetry and no
                // property entries.
                type = assembly.GetType("Synetors.Controls.Barcodes.Gf256");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                // GfArithmetics, like Gf256, gets no toolbox category and no telemetry call.
                type = assembly.GetType("Synetors.Controls.Barcodes.GfArithmetics");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                // This entry has only two attributes. No CategoryAttributeAnalytics is built here,
                // so no GfArithmetics_Properties key is read.
                builder.AddCustomAttributes(type, "GfInstance", new Attribute[] { new DescriptionAttribute(SR.GetString("GfArithmetics_GfInstance_Property")), new DisplayNameAttribute("GfInstance") });
                // XamRoyalMailBarcode follows the barcode pattern and registers a single property,
                // ShowText.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamRoyalMailBarcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                builder.AddCustomAttributes(type, "ShowText", new Attribute[] { new DescriptionAttribute(SR.GetString("XamRoyalMailBarcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttributeAnalytics(SR.GetString("XamRoyalMailBarcode_Properties"), assembly, "XamRoyalMailBarcode") });
                // XamQRCodeBarcode has the longest property list in the table, seven entries, all
                // under XamQRCodeBarcode_Properties.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamQRCodeBarcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                // The category string is fetched again for each of the seven properties rather
                // than stored once. Changing that one resource text therefore changes the category
                // of all seven together.
                builder.AddCustomAttributes(type, "ErrorCorrectionLevel", new Attribute[] { new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_ErrorCorrectionLevel_Property")), new DisplayNameAttribute("ErrorCorrectionLevel"), new CategoryAttributeAnalytics(SR.GetString("XamQRCodeBarcode_Properties"), assembly, "XamQRCodeBarcode") });
                builder.AddCustomAttributes(type, "SizeVersion", new Attribute[] { new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_SizeVersion_Property")), new DisplayNameAttribute("SizeVersion"), new CategoryAttributeAnalytics(SR.GetString("XamQRCodeBarcode_Properties"), assembly, "XamQRCodeBarcode") });
                builder.AddCustomAttributes(type, "EncodingMode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_EncodingMode_Property")), new DisplayNameAttribute("EncodingMode"), new CategoryAttributeAnalytics(SR.GetString("XamQRCodeBarcode_Properties"), assembly, "XamQRCodeBarcode") });
                builder.AddCustomAttributes(type, "EciNumber", new Attribute[] { new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_EciNumber_Property")), new DisplayNameAttribute("EciNumber"), new CategoryAttributeAnalytics(SR.GetString("XamQRCodeBarcode_Properties"), assembly, "XamQRCodeBarcode") });
                builder.AddCustomAttributes(type, "Fnc1Mode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_Fnc1Mode_Property")), new DisplayNameAttribute("Fnc1Mode"), new CategoryAttributeAnalytics(SR.GetString("XamQRCodeBarcode_Properties"), assembly, "XamQRCodeBarcode") });
                builder.AddCustomAttributes(type, "ApplicationIndicator", new Attribute[] { new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_ApplicationIndicator_Property")), new DisplayNameAttribute("ApplicationIndicator"), new CategoryAttributeAnalytics(SR.GetString("XamQRCodeBarcode_Properties"), assembly, "XamQRCodeBarcode") });
                builder.AddCustomAttributes(type, "EciHeaderDisplayMode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_EciHeaderDisplayMode_Property")), new DisplayNameAttribute("EciHeaderDisplayMode"), new CategoryAttributeAnalytics(SR.GetString("XamQRCodeBarcode_Properties"), assembly, "XamQRCodeBarcode") });
                // The automation peer sits in the AutomationPeers sub-namespace, so its full name
                // differs from the other lookups. It gets telemetry and categorized properties but
                // no toolbox category.
                type = assembly.GetType("Synetors.Controls.Barcodes.AutomationPeers.XamBarcodeAutomationPeer");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                Utility.AddTelemetryAttributes(builder, type);
                // Barcode, IsReadOnly and Value use the XamBarcodeAutomationPeer prefix for both
                // their description keys and their category key.
                builder.AddCustomAttributes(type, "Barcode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_Barcode_Property")), new DisplayNameAttribute("Barcode"), new CategoryAttributeAnalytics(SR.GetString("XamBarcodeAutomationPeer_Properties"), assembly, "XamBarcodeAutomationPeer") });
                builder.AddCustomAttributes(type, "IsReadOnly", new Attribute[] { new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"), new CategoryAttributeAnalytics(SR.GetString("XamBarcodeAutomationPeer_Properties"), assembly, "XamBarcodeAutomationPeer") });
                builder.AddCustomAttributes(type, "Value", new Attribute[] { new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttributeAnalytics(SR.GetString("XamBarcodeAutomationPeer_Properties"), assembly, "XamBarcodeAutomationPeer") });
                // ResourceHelper receives a browsable attribute and nothing else.
                type = assembly.GetType("Synetors.Controls.Barcodes.ResourceHelper");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                // Module registers four properties, each with only a description and a display
                // name and no category object.
                type = assembly.GetType("Synetors.Controls.Barcodes.Module");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                // The key is Module_ColSpan_Property, built from the property name exactly as
                // written.
                builder.AddCustomAttributes(type, "Row", new Attribute[] { new DescriptionAttribute(SR.GetString("Module_Row_Property")), new DisplayNameAttribute("Row") });
                builder.AddCustomAttributes(type, "Column", new Attribute[] { new DescriptionAttribute(SR.GetString("Module_Column_Property")), new DisplayNameAttribute("Column") });
                builder.AddCustomAttributes(type, "RowSpan", new Attribute[] { new DescriptionAttribute(SR.GetString("Module_RowSpan_Property")), new DisplayNameAttribute("RowSpan") });
                builder.AddCustomAttributes(type, "ColSpan", new Attribute[] { new DescriptionAttribute(SR.GetString("Module_ColSpan_Property")), new DisplayNameAttribute("ColSpan") });
                // BarcodeGrid is grouped under BarcodesSupportingControlsAssetLibrary instead of
                // BarcodesAssetLibrary.
                type = assembly.GetType("Synetors.Controls.Barcodes.BarcodeGrid");
                // Supporting controls reverse the devenv rule: they are browsable only when flag
                // is false and their library string is non-empty. Example: inside devenv.exe they
                // stay hidden whatever the resource holds; elsewhere, a string "Y" shows them
                // under category Y, and an empty string hides them.
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty(SR.GetString("BarcodesSupportingControlsAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesSupportingControlsAssetLibrary")) });
                builder.AddCustomAttributes(type, "ColumnsDefinition", new Attribute[] { new DescriptionAttribute(SR.GetString("BarcodeGrid_ColumnsDefinition_Property")), new DisplayNameAttribute("ColumnsDefinition") });
                builder.AddCustomAttributes(type, "RowsDefinition", new Attribute[] { new DescriptionAttribute(SR.GetString("BarcodeGrid_RowsDefinition_Property")), new DisplayNameAttribute("RowsDefinition") });
                // XamMaxiCodeBarcode uses the asset-library visibility rule and registers Mode,
                // PostalCode, ServiceClass and Country under its own category key.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamMaxiCodeBarcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                builder.AddCustomAttributes(type, "Mode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_Mode_Property")), new DisplayNameAttribute("Mode"), new CategoryAttributeAnalytics(SR.GetString("XamMaxiCodeBarcode_Properties"), assembly, "XamMaxiCodeBarcode") });
                builder.AddCustomAttributes(type, "PostalCode", new Attribute[] { new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_PostalCode_Property")), new DisplayNameAttribute("PostalCode"), new CategoryAttributeAnalytics(SR.GetString("XamMaxiCodeBarcode_Properties"), assembly, "XamMaxiCodeBarcode") });
                builder.AddCustomAttributes(type, "ServiceClass", new Attribute[] { new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_ServiceClass_Property")), new DisplayNameAttribute("ServiceClass"), new CategoryAttributeAnalytics(SR.GetString("XamMaxiCodeBarcode_Properties"), assembly, "XamMaxiCodeBarcode") });
                builder.AddCustomAttributes(type, "Country", new Attribute[] { new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_Country_Property")), new DisplayNameAttribute("Country"), new CategoryAttributeAnalytics(SR.GetString("XamMaxiCodeBarcode_Properties"), assembly, "XamMaxiCodeBarcode") });
                // XamEanUpcBarcode registers CodeType and ShowText, like XamGs1DataBarBarcode and
                // XamCode128Barcode, each with its own type-prefixed keys.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamEanUpcBarcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                builder.AddCustomAttributes(type, "CodeType", new Attribute[] { new DescriptionAttribute(SR.GetString("XamEanUpcBarcode_CodeType_Property")), new DisplayNameAttribute("CodeType"), new CategoryAttributeAnalytics(SR.GetString("XamEanUpcBarcode_Properties"), assembly, "XamEanUpcBarcode") });
                builder.AddCustomAttributes(type, "ShowText", new Attribute[] { new DescriptionAttribute(SR.GetString("XamEanUpcBarcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttributeAnalytics(SR.GetString("XamEanUpcBarcode_Properties"), assembly, "XamEanUpcBarcode") });
                // XamCode39Barcode shares the property name ShouldGenerateChecksum with
                // XamInterleaved2Of5Barcode, but each type keeps its own description and category
                // keys.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamCode39Barcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                builder.AddCustomAttributes(type, "Extended", new Attribute[] { new DescriptionAttribute(SR.GetString("XamCode39Barcode_Extended_Property")), new DisplayNameAttribute("Extended"), new CategoryAttributeAnalytics(SR.GetString("XamCode39Barcode_Properties"), assembly, "XamCode39Barcode") });
                builder.AddCustomAttributes(type, "ShouldGenerateChecksum", new Attribute[] { new DescriptionAttribute(SR.GetString("XamCode39Barcode_ShouldGenerateChecksum_Property")), new DisplayNameAttribute("ShouldGenerateChecksum"), new CategoryAttributeAnalytics(SR.GetString("XamCode39Barcode_Properties"), assembly, "XamCode39Barcode") });
                builder.AddCustomAttributes(type, "ShowText", new Attribute[] { new DescriptionAttribute(SR.GetString("XamCode39Barcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttributeAnalytics(SR.GetString("XamCode39Barcode_Properties"), assembly, "XamCode39Barcode") });
                // DataChangedEventArgs gets a browsable attribute and one described property,
                // NewData, with no category object and no telemetry call.
                type = assembly.GetType("Synetors.Controls.Barcodes.DataChangedEventArgs");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                builder.AddCustomAttributes(type, "NewData", new Attribute[] { new DescriptionAttribute(SR.GetString("DataChangedEventArgs_NewData_Property")), new DisplayNameAttribute("NewData") });
                // Code39Encoder gets a browsable attribute only.
                type = assembly.GetType("Synetors.Controls.Barcodes.Code39Encoder");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                // XamCode128Barcode repeats the standard barcode block: visibility, toolbox
                // category, telemetry, then two categorized properties.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamCode128Barcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                builder.AddCustomAttributes(type, "CodeType", new Attribute[] { new DescriptionAttribute(SR.GetString("XamCode128Barcode_CodeType_Property")), new DisplayNameAttribute("CodeType"), new CategoryAttributeAnalytics(SR.GetString("XamCode128Barcode_Properties"), assembly, "XamCode128Barcode") });
                builder.AddCustomAttributes(type, "ShowText", new Attribute[] { new DescriptionAttribute(SR.GetString("XamCode128Barcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttributeAnalytics(SR.GetString("XamCode128Barcode_Properties"), assembly, "XamCode128Barcode") });
                // MaxiCodeModulesPanel uses the same supporting-controls visibility rule as
                // BarcodeGrid and registers no properties.
                type = assembly.GetType("Synetors.Controls.Barcodes.MaxiCodeModulesPanel");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty(SR.GetString("BarcodesSupportingControlsAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesSupportingControlsAssetLibrary")) });
                // XamIntelligentMailBarcode is listed under the asset library and gets telemetry,
                // but it registers no property entries. Its properties therefore get no
                // description, display name or category from this table.
                type = assembly.GetType("Synetors.Controls.Barcodes.XamIntelligentMailBarcode");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(flag || !string.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))), new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")) });
                Utility.AddTelemetryAttributes(builder, type);
                // Gs1Helper and Gf64 close the list with a browsable attribute each.
                type = assembly.GetType("Synetors.Controls.Barcodes.Gs1Helper");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                type = assembly.GetType("Synetors.Controls.Barcodes.Gf64");
                builder.AddCustomAttributes(type, new Attribute[] { new ToolboxBrowsableAttribute(!flag && !string.IsNullOrEmpty("")) });
                // The returned table reflects flag and the resource strings as they were during
                // this call; the next read of the property builds a new one.
                return builder.CreateTable();
            }
        }
    }
}
