/*
 * Generates C# handler code for .NET targets. Each import also becomes a using directive, and each
 * init call becomes either an awaited JS interop call or a direct method call.
 * TransformHandlerCode first renames type prefixes for the target platform and then swaps
 * CodeGenHelper lookups for field references on the generated class.
 */
using System;

namespace Synetors.Controls.Description
{
	internal class DotNetCodeGeneratingComponentRendererHandlerEmitter : CodeGeneratingComponentRendererHandlerEmitter
	{
		public DotNetCodeGeneratingComponentRendererHandlerEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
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

			// JS keys become "await JS.InvokeVoidAsync(\"key\");", so the generated method that
			// receives them must be async. Other keys become "this.key();".
			if (isJS)
			{
				this.OnInitWriter.WriteLine("await JS.InvokeVoidAsync(\"" + key + "\");");
			}
			else
			{
				this.OnInitWriter.WriteLine("this." + key + "();");
			}
		}

		protected override void EmitOnViewInitCall(string key, bool isJS)
		{
			base.EmitOnViewInitCall(key, isJS);

			if (isJS)
			{
				this.OnViewInitWriter.WriteLine("await JS.InvokeVoidAsync(\"" + key + "\");");
			} else
			{
				this.OnViewInitWriter.WriteLine("this." + key + "();");
			}
		}

		protected override string TransformHandlerCode(string str, string itemName)
		{
			// These are plain substring replaces, so every "Xam" anywhere in the code changes. For
			// example, XamDataChart becomes UltraDataChart on Windows Forms, IgbDataChart on
			// Blazor and IggDataChart on GTK.
			if (this.Result.Platform == CodeGenerationTargetPlatforms.WindowsForms)
			{
				str = str.Replace("Xam", "Ultra");
				str = str.Replace("Colors.", "System.Drawing.Color.");
			}

			if (this.Result.Platform == CodeGenerationTargetPlatforms.Blazor)
			{
				str = str.Replace("Xam", "Igb");
			}

			if (this.Result.Platform == CodeGenerationTargetPlatforms.GTK)
			{
				str = str.Replace("Xam", "Igg");
				str = str.Replace("Synetors.Controls.DataSource", "Synetors.Core.Controls.DataSource");
			}

			// Group 1 is the type argument and group 2 is the string key. A GetDescription call
			// becomes "this." plus the description field only when the result knows the key and
			// helper lookups are not forced. Otherwise the callback returns null.
			CodeGeneratingRegexHelper regGetDesc = new CodeGeneratingRegexHelper("CodeGenHelper\\.GetDescription<([^\\>]+)>\\(\"([^\"]*)\"\\)");
			str = regGetDesc.Execute(str, delegate (Func<int, string> getGroup, int start, int length)
			{
				string type = getGroup(1);
				string key = getGroup(2);

				if (this.Result.HasDescription(key) && !this.Result.GenerationOptions.ForceHelperLookups)
				{
					var field = this.Result.GetDescriptionField(key);
					return "this." + field;
				}

				return null;
			});

			CodeGeneratingRegexHelper regFindByName = new CodeGeneratingRegexHelper("CodeGenHelper\\.FindByName<([^\\>]+)>\\(\"([^\"]*)\"\\)");
			str = regFindByName.Execute(str, delegate (Func<int, string> getGroup, int start, int length)
			{
				string type = getGroup(1);
				string key = getGroup(2);

				// Unlike GetDescription, an unknown key still maps to "this." plus the key, so
				// FindByName("chart1") becomes this.chart1. Only forced helper lookups return
				// null.
				if (!this.Result.GenerationOptions.ForceHelperLookups)
				{
					if (this.Result.HasDescription(key))
					{
						var field = this.Result.GetDescriptionField(key);
						return "this." + field;
					} else
					{
						return "this." + key;
					}
				}

				return null;
			});
			return str;
		}
	}
}
