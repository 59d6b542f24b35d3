/*
 * Builds and registers the type description for WebCarouselSlide: a string map of type-level
 * settings plus one Boolean property, Active. Register first calls EnsureMetadata, which fills the
 * map on first use and marks it seen on the context. It then adds a factory that creates
 * WebCarouselSlideDescription, and finally stores the map under the name WebCarouselSlide.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;
namespace Synetors.Controls.Description
{
	/// <summary>
	///  Provides metadata for the WebCarouselSlide.
	/// </summary>
	public class WebCarouselSlideDescriptionMetadata
	{
		#region Members

		/// <summary>
		/// Built on the first EnsureMetadata call and reused after that, so FillMetadata runs once
		/// no matter how many contexts register this type.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		#endregion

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

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			metadata["__qualifiedNameTS"] = "String:CarouselSlide";
			metadata["__tagNameWC"] = "String:igc-carousel-slide";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["Active"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebCarouselSlide",()=> new WebCarouselSlideDescription() );
			context.Register("WebCarouselSlide", _metadata);
		}
	}
}
