/*
 * Rewrites template code with the same two CodeGenHelper lookup passes as the handler emitter, but
 * it emits `this.` rather than `self.`. Both passes replace a call only when a description exists
 * and ForceHelperLookups is off. A third pass renames every `public RenderFragment<T> name =
 * (params) => {` declaration to the template key. Each import is also added as a using.
 */
namespace Synetors.Controls.Description
{
    internal class SwiftCodeGeneratingComponentRendererTemplateEmitter : CodeGeneratingComponentRendererTemplateEmitter
    {
        public SwiftCodeGeneratingComponentRendererTemplateEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
            : 
            base(options, result)
        {
        }

        protected override void WriteImport(CodeGeneratingImportManager importsWriter, string str)
        {
            base.WriteImport(importsWriter, str);
            importsWriter.AddUsing(str);
        }

        protected override string TransformTemplateCode(string key, string str)
        {
            // Group 1 stops at the comma after the type, so two calls on one line are matched
            // one by one.
            CodeGeneratingRegexHelper helper = new CodeGeneratingRegexHelper("CodeGenHelper\\.getDescription\\(([^,]+)\\.self, \"([^\"]*)\"\\)");
            str = helper.Execute(str, (getGroup, start, length) =>
            {
                getGroup(1);
                string name = getGroup(2);
                if (this.Result.HasDescription(name) && !this.Result.GenerationOptions.ForceHelperLookups)
                {
                    string descName = this.Result.GetDescriptionField(name);
                    // The replacement reads a generated description field directly, so no lookup
                    // call is made when the template runs.
                    return "this." + descName;
                }
                return null;
            });


            helper = new CodeGeneratingRegexHelper("CodeGenHelper\\.findByName\\(([^,]+)\\.self, \"([^\"]*)\"\\)");
            // This uses the description field only when HasDescription is true for the name.
            str = helper.Execute(str, (getGroup, start, length) =>
            {
                getGroup(1);
                string name = getGroup(2);
                if (this.Result.HasDescription(name) && !this.Result.GenerationOptions.ForceHelperLookups)
                {
                    string descName = this.Result.GetDescriptionField(name);
                    return "this." + descName;
                }
                return null;
            });


            // Captures the context type, the fragment name and the parameter list, then rebuilds
            // the header with the key as the name. For example, key "Cell" turns `public
            // RenderFragment<Row> tmp = (ctx) => {` into `public RenderFragment<Row> Cell = (ctx)
            // => {`.
            helper = new CodeGeneratingRegexHelper("public RenderFragment<([^>]+)> (\\w+) = \\(([^\\)]*)\\) => {");

            str = helper.Execute(str, (getGroup, start, length) =>
            {
                string contextType = getGroup(1);
                getGroup(2);
                string parameters = getGroup(3);
                // The doubled braces produce a single literal "{" in string.Format output.
                return string.Format("public RenderFragment<{0}> {1} = ({2}) => {{", contextType, key, parameters);
            });

            return str;
        }
    }
}
