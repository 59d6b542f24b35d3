/*
 * Builds and registers the metadata shared by all user annotation descriptions, mapping each
 * identity, visibility, label and badge property to a type string. Unlike its subtypes it has no
 * super type and no dependencies. Register adds no description constructor, only the dictionary
 * under "UserBaseAnnotation". The axis and point annotation metadata classes call FillMetadata
 * first to copy these entries into their own dictionaries.
 */
using Synetors.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides metadata for the 'UserBaseAnnotationDescription' type.
    /// </summary>
	public class UserBaseAnnotationDescriptionMetadata
	{
		#region Registration

		/// <summary>
		/// Filled once on first use and shared by every context.
		/// </summary>
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Only the marking is guarded here, and Register still passes the dictionary to the
			// context on each call.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{

			// Declares the __marshalByValue flag, which the description classes also carry as a
			// static field.
			metadata["__marshalByValue"] = "Boolean";

			#region Identifier

			metadata["Identifier"] = "String";

			#endregion

			#region Label

			metadata["Label"] = "String";

			#endregion

			#region AnnotationData

			metadata["AnnotationData"] = "String";

			#endregion

			#region IsVisible

			metadata["IsVisible"] = "Boolean";

			#endregion

			#region LabelColor

			// Brush entries describe properties that the description classes hold as strings.
			metadata["LabelColor"] = "Brush";

			#endregion

			#region LabelBackground

			metadata["LabelBackground"] = "Brush";

			#endregion

			#region LabelBorderColor

			metadata["LabelBorderColor"] = "Brush";

			#endregion

			#region LabelBorderThickness

			// Number:double entries match double properties on the description classes.
			metadata["LabelBorderThickness"] = "Number:double";

			#endregion

			#region LabelBorderRadius

			metadata["LabelBorderRadius"] = "Number:double";

			#endregion

			#region LabelPadding

			metadata["LabelPadding"] = "Number:double";

			#endregion

			#region BadgeVisible

			metadata["BadgeVisible"] = "Boolean";

			#endregion

			#region BadgeBackground

			metadata["BadgeBackground"] = "Brush";

			#endregion

			#region BadgeOutline

			metadata["BadgeOutline"] = "Brush";

			#endregion

			#region BadgeThickness

			metadata["BadgeThickness"] = "Number:double";

			#endregion

			#region BadgeSize

			metadata["BadgeSize"] = "Number:double";

			#endregion

			#region BadgeCornerRadius

			metadata["BadgeCornerRadius"] = "Number:double";

			#endregion

			#region BadgeMargin

			metadata["BadgeMargin"] = "Number:double";

			#endregion

			#region BadgeImagePath

			metadata["BadgeImagePath"] = "String";

			#endregion

			#region IsPillShaped

			metadata["IsPillShaped"] = "Boolean";

			#endregion

		}

		/// <summary>
		/// Registers the descriptions and their metadata for the 'Synetors.Controls.Description.UserBaseAnnotation' component with the specified <see cref="Synetors.Controls.Description.TypeDescriptionContext"/>.
		/// </summary>
		/// <param name="context">The <see cref="Synetors.Controls.Description.TypeDescriptionContext"/> to use when registering the metadata.</param>
		public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
		{
			// Must come first, because _metadata stays null until EnsureMetadata builds it.
			EnsureMetadata(context);

			context.Register("UserBaseAnnotation", _metadata);
		}

		#endregion
	}
}
