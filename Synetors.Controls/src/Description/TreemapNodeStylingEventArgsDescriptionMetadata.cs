/*
 * Builds the property-type map for TreemapNodeStylingEventArgs and registers it, with a factory
 * for its description, in a TypeDescriptionContext. Register first runs EnsureMetadata, which
 * fills the shared static map once. The first time a given context sees that map, EnsureMetadata
 * also registers the metadata of the two nested description types used by Style and
 * HighlightingInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class TreemapNodeStylingEventArgsDescriptionMetadata
	{
		/// <summary>
		/// Built once and shared by every context; each context only records whether it has seen
		/// this same instance.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();

				FillMetadata(_metadata);
			}

			// A context that already holds this map skips the nested registrations, so calling
			// Register twice on one context registers TreemapNodeStyle and HighlightingInfo only
			// once.
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			// The map is marked seen before the nested types register, so a nested Register that
			// led back here would stop at the check above.
			context.MarkSeen(_metadata);

			TreemapNodeStyleDescriptionMetadata.Register(context);
			HighlightingInfoDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["Value"] = "Number:double";
			metadata["Sum"] = "Number:double";
			metadata["CustomValueRef"] = "(w:CustomValue,p:CustomValue)DataRef";
			metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
			metadata["ParentItemRef"] = "(w:ParentItem,p:ParentItem)DataRef";
			metadata["Label"] = "String";
			metadata["ParentValue"] = "Number:double";
			metadata["ParentLabel"] = "String";
			metadata["ParentSum"] = "Number:double";
			metadata["IsParent"] = "Boolean";
			metadata["Style"] = "ExportedType:TreemapNodeStyle";
			metadata["HighlightingInfo"] = "ExportedType:HighlightingInfo";
			metadata["HighlightingHandled"] = "Boolean";
			metadata["IsHighlightInProgress"] = "Boolean";
			metadata["TotalHighlightProgress"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Unlike the nested registrations, these two calls run on every Register call, even
			// when EnsureMetadata returned early.
			context.RegisterDescriptionConstructor("TreemapNodeStylingEventArgs", () => { return new TreemapNodeStylingEventArgsDescription(); });
			context.Register("TreemapNodeStylingEventArgs", _metadata);
		}
	}
}
