/*
 * An emitter subclass whose overrides each run the base behaviour first, then register imports
 * through AddUsing, add init call lines, or rewrite helper lookup calls in handler code.
 */
using System;

namespace Synetors.Controls.Description {
internal class KotlinCodeGeneratingComponentRendererHandlerEmitter : CodeGeneratingComponentRendererHandlerEmitter{

// constructors
public KotlinCodeGeneratingComponentRendererHandlerEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
    : base(options, result)
{
}
#region Methodss
#region Public Methods


protected override void WriteImport(CodeGeneratingImportManager importsWriter, string str)
    {
        base.WriteImport(importsWriter, str);
        // Besides the base handling, records the import on the import manager with AddUsing.
        importsWriter.AddUsing(str);

    }

protected override void EmitOnInitCall(string key, bool isJS)
{
    base.EmitOnInitCall(key, isJS);
    // Appends a call of the form this.<camelified key>(); to the init writer; the view-init
    // override below does the same for its writer.
    OnInitWriter.WriteLine("this." + CodeGeneratingComponentRenderer.Camelify(key) + "();");
}
protected override void EmitOnViewInitCall(string key, bool isJS)
{
    base.EmitOnViewInitCall(key, isJS);
    OnViewInitWriter.WriteLine("this." + CodeGeneratingComponentRenderer.Camelify(key) + "();");
}
protected override string TransformHandlerCode(string str, string itemName)
{
    // Handle the GetDescription Call
    CodeGeneratingRegexHelper rndHelper = new CodeGeneratingRegexHelper("CodeGenHelper\\.getDescription<([^\\>]+)>\\(\"([^\"]*)\"\\)");
    // Rewrites CodeGenHelper.getDescription<T>("name") to this plus the description field when the
    // result knows that name and helper lookups are not forced; otherwise the callback returns
    // null.
    str = rndHelper.Execute(str, delegate(Func<int, string> getGroup, int start, int length)
    {
        string typeArg = getGroup(1);
        string descNameArg = getGroup(2);
        if(Result.HasDescription(descNameArg) && !Result.GenerationOptions.ForceHelperLookups)
        {
            string descField = Result.GetDescriptionField(descNameArg);
            return "this." + descField;
        }
        else
        {
            return null;
        }
    });

    // Handle the FindByName Call
    CodeGeneratingRegexHelper fnHelper = new CodeGeneratingRegexHelper("CodeGenHelper\\.findByName<([^\\>]+)>\\(\"([^\"]*)\"\\)");
    // findByName is rewritten whenever lookups are not forced: to the description field if one
    // exists, else to this.name, so findByName<T>("okButton") with no description becomes
    // this.okButton.
    str = fnHelper.Execute(str, delegate(Func<int, string> getGroup, int start, int length)
    {
        string typeArg = getGroup(1);
        string descNameArg = getGroup(2);
        if(!Result.GenerationOptions.ForceHelperLookups)
        {
            if(Result.HasDescription(descNameArg))
            {
                string descField = Result.GetDescriptionField(descNameArg);
                return "this." + descField;
            }
            else
            {
                return "this." + descNameArg;
            }
        }
        else
        {
            return null;
        }
    });
    return str;
}
#endregion
#endregion
}
}
