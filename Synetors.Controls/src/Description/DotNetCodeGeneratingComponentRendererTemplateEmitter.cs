/*
 * Generates C# template code for .NET targets. Each import also becomes a using directive.
 * TransformTemplateCode swaps CodeGenHelper lookups for field references and renames
 * RenderFragment lambda fields to the template key.
 */
using System;

namespace Synetors.Controls.Description
{
	internal class DotNetCodeGeneratingComponentRendererTemplateEmitter : CodeGeneratingComponentRendererTemplateEmitter
	{
		public DotNetCodeGeneratingComponentRendererTemplateEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
		{
		}

		protected override void WriteImport(CodeGeneratingImportManager importsWriter, string str)
		{
			base.WriteImport(importsWriter, str);

			importsWriter.AddUsing(str);
		}


		protected override string TransformTemplateCode(string key, string str)
		{
			// The type group is lazy, so it ends at the first ">(\"" that follows the opening "<".
			CodeGeneratingRegexHelper regGetDesc = new CodeGeneratingRegexHelper("CodeGenHelper\\.GetDescription<([^\\]]+?)>\\(\"([^\"]*)\"\\)");
			str = regGetDesc.Execute(str, delegate (Func<int, string> getGroup, int start, int length)
			{
				string type = getGroup(1);
				string k = getGroup(2);

				if (this.Result.HasDescription(k) && !this.Result.GenerationOptions.ForceHelperLookups)
				{
					var field = this.Result.GetDescriptionField(k);
					return "this." + field;
				}

				return null;
			});

			CodeGeneratingRegexHelper regFindByName = new CodeGeneratingRegexHelper("CodeGenHelper\\.FindByName<([^\\]]+?)>\\(\"([^\"]*)\"\\)");
			str = regFindByName.Execute(str, delegate (Func<int, string> getGroup, int start, int length)
			{
				string type = getGroup(1);
				string k = getGroup(2);

				// Unlike the handler emitter, FindByName here always uses GetDescriptionField,
				// with no HasDescription check, unless helper lookups are forced.
				if (!this.Result.GenerationOptions.ForceHelperLookups)
				{
					var field = this.Result.GetDescriptionField(k);
					return "this." + field;
				}

				return null;
			});


			// The field name that was declared is replaced with key. For example, with key
			// "cellTemplate", "public RenderFragment<Cell> tmp = (ctx) => {" becomes "public
			// RenderFragment<Cell> cellTemplate = (ctx) => {". The doubled braces in the
			// interpolated string produce a single "{".
			CodeGeneratingRegexHelper lambdaHelper = new CodeGeneratingRegexHelper("public RenderFragment<([^>]+)> (\\w+) = \\(([^\\)]*)\\) => {");
			str = lambdaHelper.Execute(str, delegate (Func<int, string> getGroup, int start, int length)
			{
				string type = getGroup(1);
				string name = getGroup(2);
				string paramsStr = getGroup(3);

				return $"public RenderFragment<{type}> {key} = ({paramsStr}) => {{";
			});

			return str;
		}

	}
}
