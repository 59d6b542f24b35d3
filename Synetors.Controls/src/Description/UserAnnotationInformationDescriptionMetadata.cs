/*
 * Registers the UserAnnotationInformation property map and its factory. No nested types are
 * registered, so EnsureMetadata only builds the map once, shares it across contexts and marks it
 * seen per context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class UserAnnotationInformationDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
			{
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// This first entry names the static __marshalByValue field rather than a settable
			// property, so the map has nine keys for eight properties.
			metadata["__marshalByValue"] = "Boolean";
			metadata["AnnotationId"] = "String";
			metadata["Label"] = "String";
			metadata["BadgeColor"] = "Brush";
			metadata["MainColor"] = "Brush";
			metadata["AnnotationData"] = "String";
			metadata["BadgeImageUri"] = "String";
			metadata["DialogSuggestedXLocation"] = "Number:double";
			metadata["DialogSuggestedYLocation"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("UserAnnotationInformation", () => { return new UserAnnotationInformationDescription(); });
			context.Register("UserAnnotationInformation", _metadata);
		}
	}
}
