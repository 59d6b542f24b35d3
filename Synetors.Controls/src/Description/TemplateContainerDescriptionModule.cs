/*
 * Exposes a Register entry point taking a TypeDescriptionContext; its body is empty, so it
 * registers nothing.
 */
#pragma warning disable 219, 162

using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscateAttribute]
	 public  class TemplateContainerDescriptionModule
	{

		
		public static void Register(TypeDescriptionContext context)
		{
		}
	}
}
