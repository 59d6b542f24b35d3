/*
 * Registers GridConditionalStyleFontInfo with a TypeDescriptionContext. A static dictionary built
 * on first use maps the four font properties to descriptors, EnsureMetadata marks it on the
 * context, and Register adds a constructor and the dictionary under the type name. No other types
 * are registered from here, because every property is a string or a double.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;

#pragma warning disable 0169
#pragma warning disable 0649
namespace Synetors.Controls.Description
{
	public class GridConditionalStyleFontInfoDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata = null;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Each descriptor here starts with a parenthesized, comma-separated list of
			// prefix:target pairs, some targets with a slash-separated second part, and ends with
			// the base type after the closing parenthesis.
			metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
			metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
			metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,wf:TextStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,web:textStyle/FontStyleTransform)String";
			metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,p:FontWeight/FontWeightTransform,wf:TextStyle/FontWeightTransform,s:TextStyle/FontWeightTransform,web:textStyle/FontWeightTransform)String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("GridConditionalStyleFontInfo", () => { return new Synetors.Controls.Description.GridConditionalStyleFontInfoDescription(); });
			context.Register("GridConditionalStyleFontInfo", _metadata);
		}
	}
}


namespace Synetors.Controls.Description {
	using System;
	using System.Runtime.CompilerServices;
	
	[SwiftExposedToObjCAttribute()]
	[DontObfuscateAttribute()]
	public class GridConditionalStyleFontInfoDescriptionModule {
	    public static void Register(TypeDescriptionContext context) {
			// Only forwards to the metadata class's Register.
			GridConditionalStyleFontInfoDescriptionMetadata.Register(context);
		}
	}
}
