/*
 * Generates Angular code-behind output for a component. It reports itself as code-behind, uses the
 * "Igc" prefix, and returns a new instance of itself when the base asks for a code-behind emitter.
 * Import collection first runs the base logic and then passes the result, platform, package name
 * and this prefix to WebImportsHalper.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	internal class AngularCodeBehindCodeGeneratingComponentRendererCodeEmitter : WebCodeBehindCodeGeneratingComponentRendererCodeEmitter
	{
		public override bool IsCodeBehind
		{
			get
			{
				return true;
			}
		}

		protected override CodeGeneratingComponentRendererCodeEmitter GetCodeBehindEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
		{
			return new AngularCodeBehindCodeGeneratingComponentRendererCodeEmitter(options, result);
		}

		public AngularCodeBehindCodeGeneratingComponentRendererCodeEmitter(CodeGenerationRendererOptions options, CodeGeneratingRendererResult result) : base(options, result)
		{
		}
		protected override string Prefix
		{
			get
			{
				// This "Igc" prefix is passed to WebImportsHalper in CollectImportsOverride, so it
				// shapes the imported names for this emitter.
				return "Igc";
			}
		}


		protected override void CollectImportsOverride(TypeDescriptionContext context, List<string> importedTypes, CodeGeneratingImportManager imports)
		{
			base.CollectImportsOverride(context, importedTypes, imports);

			WebImportsHalper.CollectImportsOverride(this.Result
				, this.PlatformLower
				, this.PackageName
				, this.Prefix
				, context
				, importedTypes
				, imports
			);
		}
	}
}
