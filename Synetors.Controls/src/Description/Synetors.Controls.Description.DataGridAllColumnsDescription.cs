/*
 * Registers the two grid conditional style modules and the numeric, date-time, image, template,
 * text and combo box column modules. It also registers the template content and template header
 * modules, then the data grid core module, all on one context.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public  class DataGridAllColumnsDescriptionModule
    {
        public static  void Register(TypeDescriptionContext context)
        {
            GridConditionalStylePropertyDescriptionModule.Register(context);
            GridConditionalStyleDescriptionModule.Register(context);
            NumericColumnDescriptionModule.Register(context);
            DateTimeColumnDescriptionModule.Register(context);
            ImageColumnDescriptionModule.Register(context);
            TemplateColumnDescriptionModule.Register(context);
            TemplateContentDescriptionModule.Register(context);
            TextColumnDescriptionModule.Register(context);
            TemplateHeaderDescriptionModule.Register(context);
            ComboBoxColumnDescriptionModule.Register(context);
            // The grid core comes after every column and style module in this sequence.
            DataGridCoreDescriptionModule.Register(context);
        }
    }
}
