/*
 * Registers the query builder's event args, search value context, header module and own metadata
 * with one context, then the template container and child content modules.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class WebQueryBuilderDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebExpressionTreeEventArgsDescriptionMetadata.Register(context);
			WebQueryBuilderSearchValueContextDescriptionMetadata.Register(context);
			WebQueryBuilderHeaderDescriptionModule.Register(context);
			WebQueryBuilderDescriptionMetadata.Register(context);
			TemplateContainerDescriptionModule.Register(context);
			ChildContentDescriptionModule.Register(context);
		}
	}
}
