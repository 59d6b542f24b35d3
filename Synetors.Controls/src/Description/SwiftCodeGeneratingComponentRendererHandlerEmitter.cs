/*
 * Adapts handler emission to Swift. Each import is also added as a using. Each init and view-init
 * call gets an extra `self.<camelKey>();` line. TransformHandlerCode runs two regex passes over
 * handler code. The first replaces a CodeGenHelper.getDescription call with
 * `self.<descriptionField>` when a description exists and ForceHelperLookups is off. The second
 * replaces a CodeGenHelper.findByName call with the description field when one exists, or with
 * `self.<name>` otherwise. When ForceHelperLookups is on, both callbacks return null.
 */
namespace Synetors.Controls.Description
{
    internal class SwiftCodeGeneratingComponentRendererHandlerEmitter : CodeGeneratingComponentRendererHandlerEmitter
    {
        public SwiftCodeGeneratingComponentRendererHandlerEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
            : 
            base(options, result)
        {
        }

        protected override void WriteImport(CodeGeneratingImportManager importsWriter, string str)
        {
            base.WriteImport(importsWriter, str);
            importsWriter.AddUsing(str);
        }

        protected override void EmitOnInitCall(string key, bool isJS)
        {
            base.EmitOnInitCall(key, isJS);
            // Runs after the base call, so the Swift call line follows whatever the base writes
            // for the same key.
            this.OnInitWriter.WriteLine("self." + CodeGeneratingComponentRenderer.Camelify(key) + "();");
        }

        protected override void EmitOnViewInitCall(string key, bool isJS)
        {
            base.EmitOnViewInitCall(key, isJS);
            this.OnViewInitWriter.WriteLine("self." + CodeGeneratingComponentRenderer.Camelify(key) + "();");
        }
        protected override string TransformHandlerCode(string str, string itemName)
        {
            CodeGeneratingRegexHelper helper = new CodeGeneratingRegexHelper("CodeGenHelper\\.getDescription\\(([^\\>]+)\\.self, \"([^\"]*)\"\\)");
            str = helper.Execute(str, (getGroup, start, length) =>
            {
                getGroup(1);
                string name = getGroup(2);
                // Group 2 is the quoted name. For example, `CodeGenHelper.getDescription(Foo.self,
                // "bar")` becomes `self.` plus the field name for "bar".
                if (this.Result.HasDescription(name) && !this.Result.GenerationOptions.ForceHelperLookups)
                {
                    string descName = this.Result.GetDescriptionField(name);
                    return "self." + descName;
                }
                return null;
            });


            helper = new CodeGeneratingRegexHelper("CodeGenHelper\\.findByName\\(([^\\>]+)\\.self, \"([^\"]*)\"\\)");
            str = helper.Execute(str, (getGroup, start, length) =>
            {
                getGroup(1);
                string name = getGroup(2);
                if (!this.Result.GenerationOptions.ForceHelperLookups)
                {
                    if (this.Result.HasDescription(name))
                    {
                        string descName = this.Result.GetDescriptionField(name);
                        return "self." + descName;
                    }
                    // Unlike getDescription, a name without a description still becomes a direct
                    // `self.<name>` reference.
                    return "self." + name;
                }
                return null;
            });
            return str;
        }
    }
}
