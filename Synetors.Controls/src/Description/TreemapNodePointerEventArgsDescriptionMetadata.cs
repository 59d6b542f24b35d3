/*
 * Keeps the key-to-type-token map for the pointer event args description. It registers the map,
 * with a factory for TreemapNodePointerEventArgsDescription, under "TreemapNodePointerEventArgs".
 * It is reached from the treemap metadata's EnsureMetadata the first time a context is seen there.
 */
namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using System.Windows.Markup;
	using Synetors.Controls.Primitives;
	using System.ComponentModel;

	public class TreemapNodePointerEventArgsDescriptionMetadata
	{
        private static Dictionary<string, string> _metadata;
		
        /// <summary>
        /// Uses the same lazy fill and per-context guard as the treemap metadata, but registers
        /// nothing after MarkSeen.
        /// </summary>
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
			metadata["Value"] = "Number:double";
			metadata["Sum"] = "Number:double";
			// The three reference keys are DataRef tokens with prefixed aliases, while their
			// description properties hold plain strings.
			metadata["CustomValueRef"] = "(w:CustomValue,p:CustomValue)DataRef";
			metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
			metadata["ParentItemRef"] = "(w:ParentItem,p:ParentItem)DataRef";
			metadata["Position"] = "Point";
			metadata["IsRightButton"] = "Boolean";
			metadata["IsHandled"] = "Boolean";
			metadata["IsOverHeader"] = "Boolean";
			metadata["Label"] = "String";
			metadata["ParentValue"] = "Number:double";
			metadata["ParentLabel"] = "String";
			metadata["ParentSum"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TreemapNodePointerEventArgs", () =>
		    {
		        return new TreemapNodePointerEventArgsDescription();
		    });
            context.Register("TreemapNodePointerEventArgs", _metadata);
		}
	}
}
