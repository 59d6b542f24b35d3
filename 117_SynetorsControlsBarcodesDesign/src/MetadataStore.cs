/*
 * Builds the design-time attribute table that a designer loads through the IProvideAttributeTable
 * interface for the barcode controls assembly. The getter finds each control type by its full name
 * in the assembly that holds XamBarcode. It gives each type toolbox visibility, and some types a
 * toolbox category, then adds description, display name and usually category attributes to
 * selected properties. Visibility depends on whether the running process's main module is
 * devenv.exe and whether two asset library resource strings are non-empty. All text except the
 * display names comes from SR.GetString, and the filled builder becomes the returned table.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design;
using Synetors.Controls.Barcodes;

namespace Synetors.Controls.BarcodesDesign
{
    /// <summary>
    /// Has no fields, so it keeps no state between calls; every table comes from the AttributeTable
    /// getter.
    /// </summary>
    class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Each read creates a fresh AttributeTableBuilder, queries the current process again and
        /// re-reads every resource string. Repeated reads therefore return separate tables built
        /// from the values current at that moment, not a stored table.
        /// </summary>
        public AttributeTable AttributeTable
        {
            get
            {
                // String.Equals here compares ordinally and is case-sensitive, so only a main
                // module named exactly devenv.exe sets isDevHost; a differently cased name leaves
                // it false. This flag feeds every ToolboxBrowsableAttribute below and is the only
                // host check in the getter.
                bool isDevHost = Process.GetCurrentProcess().MainModule.ModuleName.Equals("devenv.exe");
                AttributeTableBuilder builder = new AttributeTableBuilder();
                Type t;
                Assembly asm;
                // Every type is resolved from the assembly that defines XamBarcode, so each name
                // passed to GetType must be a full, namespace-qualified name of a type in that
                // same assembly. Assembly.GetType(string) returns null rather than throwing when
                // no type has that name.
                asm = typeof(XamBarcode).Assembly;
                // t is reused for every type: each block assigns t first and then adds attributes
                // to it. Moving a property line above its GetType line would attach that metadata
                // to the previous type.
                t = asm.GetType("Synetors.Controls.Barcodes.XamInterleaved2Of5Barcode");
                // Rule for the main barcode controls: a control is browsable whenever the host is
                // devenv.exe, and in any other host only when the BarcodesAssetLibrary string is
                // non-empty. For example, in devenv.exe with an empty string the result is true,
                // and outside it with an empty string the result is false.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                // The same resource string that decides visibility outside devenv.exe also names
                // the toolbox category. A non-empty value therefore both shows the control and
                // groups it under that name.
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                // Every property entry has the same shape: the member name as a string, and a
                // description read from the TypeName_Member_Property key. It also gets a display
                // name equal to the member name and a category read from the TypeName_Properties
                // key. Nothing here checks that the string matches a real property, so it must be
                // spelled exactly as the member is.
                builder.AddCustomAttributes(t, "ShouldGenerateChecksum", new DescriptionAttribute(SR.GetString("XamInterleaved2Of5Barcode_ShouldGenerateChecksum_Property")), new DisplayNameAttribute("ShouldGenerateChecksum"), new CategoryAttribute(SR.GetString("XamInterleaved2Of5Barcode_Properties")));
                builder.AddCustomAttributes(t, "ShowText", new DescriptionAttribute(SR.GetString("XamInterleaved2Of5Barcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttribute(SR.GetString("XamInterleaved2Of5Barcode_Properties")));
                t = asm.GetType("Synetors.Controls.Barcodes.XamGridBarcode");
                // Rule for types kept out of the toolbox: String.IsNullOrEmpty(String.Empty) is
                // true, so the right operand is false and the whole expression is false in every
                // host, whatever isDevHost holds. The properties added below still get
                // descriptions and categories for the property grid.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                builder.AddCustomAttributes(t, "BarsFillMode", new DescriptionAttribute(SR.GetString("XamGridBarcode_BarsFillMode_Property")), new DisplayNameAttribute("BarsFillMode"), new CategoryAttribute(SR.GetString("XamGridBarcode_Properties")));
                builder.AddCustomAttributes(t, "WidthToHeightRatio", new DescriptionAttribute(SR.GetString("XamGridBarcode_WidthToHeightRatio_Property")), new DisplayNameAttribute("WidthToHeightRatio"), new CategoryAttribute(SR.GetString("XamGridBarcode_Properties")));
                builder.AddCustomAttributes(t, "XDimension", new DescriptionAttribute(SR.GetString("XamGridBarcode_XDimension_Property")), new DisplayNameAttribute("XDimension"), new CategoryAttribute(SR.GetString("XamGridBarcode_Properties")));
                // XamBarcode also supplies the assembly reference used above. Its shared
                // properties, such as Data and IsValid, are grouped under the
                // XamBarcode_Properties category.
                t = asm.GetType("Synetors.Controls.Barcodes.XamBarcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                builder.AddCustomAttributes(t, "IsValid", new DescriptionAttribute(SR.GetString("XamBarcode_IsValid_Property")), new DisplayNameAttribute("IsValid"), new CategoryAttribute(SR.GetString("XamBarcode_Properties")));
                builder.AddCustomAttributes(t, "Data", new DescriptionAttribute(SR.GetString("XamBarcode_Data_Property")), new DisplayNameAttribute("Data"), new CategoryAttribute(SR.GetString("XamBarcode_Properties")));
                builder.AddCustomAttributes(t, "ErrorMessageText", new DescriptionAttribute(SR.GetString("XamBarcode_ErrorMessageText_Property")), new DisplayNameAttribute("ErrorMessageText"), new CategoryAttribute(SR.GetString("XamBarcode_Properties")));
                builder.AddCustomAttributes(t, "Stretch", new DescriptionAttribute(SR.GetString("XamBarcode_Stretch_Property")), new DisplayNameAttribute("Stretch"), new CategoryAttribute(SR.GetString("XamBarcode_Properties")));
                t = asm.GetType("Synetors.Controls.Barcodes.XamGs1DataBarBarcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                builder.AddCustomAttributes(t, "CodeType", new DescriptionAttribute(SR.GetString("XamGs1DataBarBarcode_CodeType_Property")), new DisplayNameAttribute("CodeType"), new CategoryAttribute(SR.GetString("XamGs1DataBarBarcode_Properties")));
                builder.AddCustomAttributes(t, "ShowText", new DescriptionAttribute(SR.GetString("XamGs1DataBarBarcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttribute(SR.GetString("XamGs1DataBarBarcode_Properties")));
                // Six PDF417 properties share one category key. ErrorCorrectionLevel and
                // EncodingMode also appear on XamQRCodeBarcode, but each type reads its own
                // resource keys, so their text can differ.
                t = asm.GetType("Synetors.Controls.Barcodes.XamPdf417Barcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                builder.AddCustomAttributes(t, "Rows", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_Rows_Property")), new DisplayNameAttribute("Rows"), new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));
                builder.AddCustomAttributes(t, "Columns", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_Columns_Property")), new DisplayNameAttribute("Columns"), new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));
                builder.AddCustomAttributes(t, "ErrorCorrectionLevel", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_ErrorCorrectionLevel_Property")), new DisplayNameAttribute("ErrorCorrectionLevel"), new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));
                builder.AddCustomAttributes(t, "AspectRatio", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_AspectRatio_Property")), new DisplayNameAttribute("AspectRatio"), new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));
                builder.AddCustomAttributes(t, "UseMinimumErrorCorrectionLevel", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_UseMinimumErrorCorrectionLevel_Property")), new DisplayNameAttribute("UseMinimumErrorCorrectionLevel"), new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));
                builder.AddCustomAttributes(t, "EncodingMode", new DescriptionAttribute(SR.GetString("XamPdf417Barcode_EncodingMode_Property")), new DisplayNameAttribute("EncodingMode"), new CategoryAttribute(SR.GetString("XamPdf417Barcode_Properties")));
                // Gf256 gets only the toolbox attribute, which is false as for every hidden type,
                // and no property metadata.
                t = asm.GetType("Synetors.Controls.Barcodes.Gf256");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                t = asm.GetType("Synetors.Controls.Barcodes.GfArithmetics");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                // Unlike the control properties, GfInstance gets no CategoryAttribute, only a
                // description and a display name.
                builder.AddCustomAttributes(t, "GfInstance", new DescriptionAttribute(SR.GetString("GfArithmetics_GfInstance_Property")), new DisplayNameAttribute("GfInstance"));
                t = asm.GetType("Synetors.Controls.Barcodes.XamRoyalMailBarcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                builder.AddCustomAttributes(t, "ShowText", new DescriptionAttribute(SR.GetString("XamRoyalMailBarcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttribute(SR.GetString("XamRoyalMailBarcode_Properties")));
                // The six QR code properties below share the XamQRCodeBarcode_Properties category,
                // and each one has its own description key.
                t = asm.GetType("Synetors.Controls.Barcodes.XamQRCodeBarcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                builder.AddCustomAttributes(t, "ErrorCorrectionLevel", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_ErrorCorrectionLevel_Property")), new DisplayNameAttribute("ErrorCorrectionLevel"), new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));
                builder.AddCustomAttributes(t, "SizeVersion", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_SizeVersion_Property")), new DisplayNameAttribute("SizeVersion"), new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));
                builder.AddCustomAttributes(t, "EncodingMode", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_EncodingMode_Property")), new DisplayNameAttribute("EncodingMode"), new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));
                builder.AddCustomAttributes(t, "EciNumber", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_EciNumber_Property")), new DisplayNameAttribute("EciNumber"), new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));
                builder.AddCustomAttributes(t, "Fnc1Mode", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_Fnc1Mode_Property")), new DisplayNameAttribute("Fnc1Mode"), new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));
                builder.AddCustomAttributes(t, "ApplicationIndicator", new DescriptionAttribute(SR.GetString("XamQRCodeBarcode_ApplicationIndicator_Property")), new DisplayNameAttribute("ApplicationIndicator"), new CategoryAttribute(SR.GetString("XamQRCodeBarcode_Properties")));
                // The full name includes the AutomationPeers sub-namespace. Leaving out that
                // segment would make GetType return null.
                t = asm.GetType("Synetors.Controls.Barcodes.AutomationPeers.XamBarcodeAutomationPeer");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                builder.AddCustomAttributes(t, "Barcode", new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_Barcode_Property")), new DisplayNameAttribute("Barcode"), new CategoryAttribute(SR.GetString("XamBarcodeAutomationPeer_Properties")));
                builder.AddCustomAttributes(t, "IsReadOnly", new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_IsReadOnly_Property")), new DisplayNameAttribute("IsReadOnly"), new CategoryAttribute(SR.GetString("XamBarcodeAutomationPeer_Properties")));
                builder.AddCustomAttributes(t, "Value", new DescriptionAttribute(SR.GetString("XamBarcodeAutomationPeer_Value_Property")), new DisplayNameAttribute("Value"), new CategoryAttribute(SR.GetString("XamBarcodeAutomationPeer_Properties")));
                t = asm.GetType("Synetors.Controls.Barcodes.ResourceHelper");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                // Module's four layout properties get descriptions and display names but no
                // category, as do the BarcodeGrid and DataChangedEventArgs entries.
                t = asm.GetType("Synetors.Controls.Barcodes.Module");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                builder.AddCustomAttributes(t, "Row", new DescriptionAttribute(SR.GetString("Module_Row_Property")), new DisplayNameAttribute("Row"));
                builder.AddCustomAttributes(t, "Column", new DescriptionAttribute(SR.GetString("Module_Column_Property")), new DisplayNameAttribute("Column"));
                builder.AddCustomAttributes(t, "RowSpan", new DescriptionAttribute(SR.GetString("Module_RowSpan_Property")), new DisplayNameAttribute("RowSpan"));
                builder.AddCustomAttributes(t, "ColSpan", new DescriptionAttribute(SR.GetString("Module_ColSpan_Property")), new DisplayNameAttribute("ColSpan"));
                t = asm.GetType("Synetors.Controls.Barcodes.BarcodeGrid");
                // Supporting controls use the opposite host test from the barcodes: they are
                // browsable only when the host is not devenv.exe and the
                // BarcodesSupportingControlsAssetLibrary string is non-empty. In devenv.exe the
                // result is false whatever the string holds; in another host with a non-empty
                // string it is true.
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(SR.GetString("BarcodesSupportingControlsAssetLibrary"))));
                // The category name is the supporting-controls string, which keeps these panels in
                // a toolbox group apart from the barcode controls.
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesSupportingControlsAssetLibrary")));
                builder.AddCustomAttributes(t, "ColumnsDefinition", new DescriptionAttribute(SR.GetString("BarcodeGrid_ColumnsDefinition_Property")), new DisplayNameAttribute("ColumnsDefinition"));
                builder.AddCustomAttributes(t, "RowsDefinition", new DescriptionAttribute(SR.GetString("BarcodeGrid_RowsDefinition_Property")), new DisplayNameAttribute("RowsDefinition"));
                t = asm.GetType("Synetors.Controls.Barcodes.XamMaxiCodeBarcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                builder.AddCustomAttributes(t, "Mode", new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_Mode_Property")), new DisplayNameAttribute("Mode"), new CategoryAttribute(SR.GetString("XamMaxiCodeBarcode_Properties")));
                builder.AddCustomAttributes(t, "PostalCode", new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_PostalCode_Property")), new DisplayNameAttribute("PostalCode"), new CategoryAttribute(SR.GetString("XamMaxiCodeBarcode_Properties")));
                builder.AddCustomAttributes(t, "ServiceClass", new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_ServiceClass_Property")), new DisplayNameAttribute("ServiceClass"), new CategoryAttribute(SR.GetString("XamMaxiCodeBarcode_Properties")));
                builder.AddCustomAttributes(t, "Country", new DescriptionAttribute(SR.GetString("XamMaxiCodeBarcode_Country_Property")), new DisplayNameAttribute("Country"), new CategoryAttribute(SR.GetString("XamMaxiCodeBarcode_Properties")));
                t = asm.GetType("Synetors.Controls.Barcodes.XamEanUpcBarcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                builder.AddCustomAttributes(t, "CodeType", new DescriptionAttribute(SR.GetString("XamEanUpcBarcode_CodeType_Property")), new DisplayNameAttribute("CodeType"), new CategoryAttribute(SR.GetString("XamEanUpcBarcode_Properties")));
                builder.AddCustomAttributes(t, "ShowText", new DescriptionAttribute(SR.GetString("XamEanUpcBarcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttribute(SR.GetString("XamEanUpcBarcode_Properties")));
                // Code39 describes three properties. ShouldGenerateChecksum and ShowText share
                // their names with properties on other controls, but each type reads its own
                // resource keys.
                t = asm.GetType("Synetors.Controls.Barcodes.XamCode39Barcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                builder.AddCustomAttributes(t, "Extended", new DescriptionAttribute(SR.GetString("XamCode39Barcode_Extended_Property")), new DisplayNameAttribute("Extended"), new CategoryAttribute(SR.GetString("XamCode39Barcode_Properties")));
                builder.AddCustomAttributes(t, "ShouldGenerateChecksum", new DescriptionAttribute(SR.GetString("XamCode39Barcode_ShouldGenerateChecksum_Property")), new DisplayNameAttribute("ShouldGenerateChecksum"), new CategoryAttribute(SR.GetString("XamCode39Barcode_Properties")));
                builder.AddCustomAttributes(t, "ShowText", new DescriptionAttribute(SR.GetString("XamCode39Barcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttribute(SR.GetString("XamCode39Barcode_Properties")));
                t = asm.GetType("Synetors.Controls.Barcodes.DataChangedEventArgs");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                builder.AddCustomAttributes(t, "NewData", new DescriptionAttribute(SR.GetString("DataChangedEventArgs_NewData_Property")), new DisplayNameAttribute("NewData"));
                t = asm.GetType("Synetors.Controls.Barcodes.Code39Encoder");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                t = asm.GetType("Synetors.Controls.Barcodes.XamCode128Barcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                builder.AddCustomAttributes(t, "CodeType", new DescriptionAttribute(SR.GetString("XamCode128Barcode_CodeType_Property")), new DisplayNameAttribute("CodeType"), new CategoryAttribute(SR.GetString("XamCode128Barcode_Properties")));
                builder.AddCustomAttributes(t, "ShowText", new DescriptionAttribute(SR.GetString("XamCode128Barcode_ShowText_Property")), new DisplayNameAttribute("ShowText"), new CategoryAttribute(SR.GetString("XamCode128Barcode_Properties")));
                // MaxiCodeModulesPanel follows the same supporting-control rule as BarcodeGrid but
                // has no property entries.
                t = asm.GetType("Synetors.Controls.Barcodes.MaxiCodeModulesPanel");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(SR.GetString("BarcodesSupportingControlsAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesSupportingControlsAssetLibrary")));
                // XamIntelligentMailBarcode is placed in the barcode toolbox category, but none of
                // its properties are described here.
                t = asm.GetType("Synetors.Controls.Barcodes.XamIntelligentMailBarcode");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(isDevHost || !String.IsNullOrEmpty(SR.GetString("BarcodesAssetLibrary"))));
                builder.AddCustomAttributes(t, new ToolboxCategoryAttribute(SR.GetString("BarcodesAssetLibrary")));
                // Gs1Helper and Gf64 end the list as hidden types with no property metadata.
                t = asm.GetType("Synetors.Controls.Barcodes.Gs1Helper");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                t = asm.GetType("Synetors.Controls.Barcodes.Gf64");
                builder.AddCustomAttributes(t, new ToolboxBrowsableAttribute(!isDevHost && !String.IsNullOrEmpty(String.Empty)));
                // CreateTable is called once, after every type has been added. The builder is a
                // local, so nothing can add to it after this point and reach the returned table.
                return builder.CreateTable();
            }
        }
    }
}
