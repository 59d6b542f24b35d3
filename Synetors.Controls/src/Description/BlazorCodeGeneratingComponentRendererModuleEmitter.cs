/*
 * Writes a comma-separated list of typeof expressions, one per module string given to EmitModule,
 * after the base class has handled each module; _emittedCount puts ", " and a line break before
 * every entry but the first.
 */
using System;
namespace Synetors.Controls.Description
{
	/// <summary>
	/// Allows for emitting the Blazor module types for a module.
	/// </summary>
	internal class BlazorCodeGeneratingComponentRendererModuleEmitter : DotNetCodeGeneratingComponentRendererModuleEmitter
	{
		private TypeDescriptionContext _context = null;
		private int _emittedCount = 0;
		public BlazorCodeGeneratingComponentRendererModuleEmitter(CodeGenerationTargetPlatforms platform, CodeGenerationRendererOptions options, CodeGeneratingRendererResult result)
			: base(platform, options, result)
		{
		}
		protected override void StartModules()
		{
			base.StartModules();
		}
		protected override void EmitModule(TypeDescriptionContext context, string modString, bool isWebSpecificModule)
		{
			base.EmitModule(context, modString, isWebSpecificModule);

			if (_emittedCount > 0)
				Writer.WriteLine(", ");
			string prefix = "";
			// For "a/Grid" the second segment "Grid" gives typeof(IgbGrid); a string without a
			// slash is used whole, and the segment "withDescriptions" is written as
			// typeof(IgbInputModule) instead.
			var items = modString.Split(new char[] { '/' });
			if (items.Length == 1)
			{
				prefix = items[0];
			}
			else
			{
				prefix = items[1];
			}
			if (prefix == "withDescriptions")
			{
				Writer.Write("typeof(IgbInputModule)");
			}
			else
			{
				Writer.Write("typeof(");
				Writer.Write("Igb" + prefix);
				Writer.Write(")");
			}
			_emittedCount++;
		}
		protected override void EndModules()
		{
			base.EndModules();
		}
	}
}
