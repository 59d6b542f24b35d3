/*
 * Registers UserAnnotationToolTipContentUpdatingEventArgs with two entries and a factory. On a
 * context's first sight of the map, it also registers UserAnnotationInformation, which
 * AnnotationInfo refers to.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class UserAnnotationToolTipContentUpdatingEventArgsDescriptionMetadata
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

			// This type is itself registered from UserAnnotationToolTipLayerDescriptionMetadata,
			// so registering the layer pulls in this type and then UserAnnotationInformation.
			UserAnnotationInformationDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["AnnotationInfo"] = "ExportedType:UserAnnotationInformation";
			metadata["ContentRef"] = "(w:Content,p:Content)DataRef";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("UserAnnotationToolTipContentUpdatingEventArgs", () => { return new UserAnnotationToolTipContentUpdatingEventArgsDescription(); });
			context.Register("UserAnnotationToolTipContentUpdatingEventArgs", _metadata);
		}
	}
}
