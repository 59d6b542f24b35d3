/*
 * Adapts template source for Kotlin output. Imports are added to the import manager as usings, and
 * TransformTemplateCode rewrites the template text in three regex passes: two turn helper lookups
 * into field references, and one renames a RenderFragment field.
 */
namespace Synetors.Controls.Description
{
    internal class KotlinCodeGeneratingComponentRendererTemplateEmitter :
        CodeGeneratingComponentRendererTemplateEmitter
    {
        public KotlinCodeGeneratingComponentRendererTemplateEmitter(CodeGenerationRendererOptions options
            , CodeGeneratingRendererResult result)  
            : base(options, result)
        {
        }

        protected override void WriteImport(CodeGeneratingImportManager importsWriter, string str)
        {
            base.WriteImport(importsWriter, str);
            importsWriter.AddUsing(str);
        }

        protected override string TransformTemplateCode(string key, string str)
        {
            // Group 2 is the quoted name. A known description becomes "this." plus its field
            // unless ForceHelperLookups is set; otherwise the callback returns null.
            CodeGeneratingRegexHelper regex = new CodeGeneratingRegexHelper("CodeGenHelper\\.getDescription<([^>]+)>\\(\"([^\"]*)\"\\)");
            str = regex.Execute(str, (getGroup, start, length) => 
                {
                    getGroup(1);
                    string baseTypeName = getGroup(2);

                    if (Result.HasDescription(baseTypeName) && !Result.GenerationOptions.ForceHelperLookups)
                    {
                        string fieldName = Result.GetDescriptionField(baseTypeName);
                        return "this." + fieldName;
                    }

                    return null;
                });

            CodeGeneratingRegexHelper regex2 = new CodeGeneratingRegexHelper("CodeGenHelper\\.findByName<([^>]+)>\\(\"([^\"]*)\"\\)");
            str = regex2.Execute(str, (getGroup, start, length) =>
                {
                    getGroup(1);
                    string itemName = getGroup(2);

                    // As with getDescription, only names the result holds a description for
                    // become field references; other calls keep the helper lookup.
                    if (Result.HasDescription(itemName) && !Result.GenerationOptions.ForceHelperLookups)
                    {
                        string fieldName = Result.GetDescriptionField(itemName);
                        return "this." + fieldName;
                    }

                    return null;
                });

            // Keeps the fragment's type and parameters but renames the field to key. For example,
            // "public RenderFragment<Row> tmp = (ctx) => {" with key rowTemplate becomes "public
            // RenderFragment<Row> rowTemplate = (ctx) => {". The "{{" in the format string writes
            // a single "{".
            CodeGeneratingRegexHelper regex3 = new CodeGeneratingRegexHelper("public RenderFragment<([^>]+)> (\\w+) = \\(([^\\)]*)\\) => {");
            str = regex3.Execute(str, (getGroup, start, length) =>
                {
                    string type = getGroup(1);
                    getGroup(2);
                    string paramsStr = getGroup(3);
                    return string.Format("public RenderFragment<{0}> {1} = ({2}) => {{", type, key, paramsStr);
                });

            return str;
        }
    }
}
