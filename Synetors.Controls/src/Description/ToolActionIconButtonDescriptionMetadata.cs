/*
 * Builds and registers the property-type table for the ToolActionIconButton description type.
 * FillMetadata first copies the ToolAction entries. It then adds a tooltip delay, four content
 * paddings each paired with an Actual value, and a popup-opening event reference whose argument
 * type is named under a separate key. EnsureMetadata builds the table once per process. The first
 * time a context has not seen the table, EnsureMetadata marks it seen and registers that
 * event-args type. Register runs the base registration, then EnsureMetadata, then records the
 * constructor and the table under the type name.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;

    public class ToolActionIconButtonDescriptionMetadata
    {
        /// <summary>
        /// Built on first use and then shared by every context; this same instance is what
        /// HasMetadata and MarkSeen are given.
        /// </summary>
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionIconButtonDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

			Synetors.Controls.Description.ToolActionPopupOpeningEventArgsDescriptionMetadata.Register(context);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.ToolActionDescriptionMetadata.FillMetadata(metadata);
            metadata["TooltipDelay"] = "Number:int";
            metadata["ActualTooltipDelay"] = "Number:int";
            metadata["ContentPaddingLeft"] = "Number:double";
            metadata["ActualContentPaddingLeft"] = "Number:double";
            metadata["ContentPaddingTop"] = "Number:double";
            metadata["ActualContentPaddingTop"] = "Number:double";
            metadata["ContentPaddingRight"] = "Number:double";
            metadata["ActualContentPaddingRight"] = "Number:double";
            metadata["ContentPaddingBottom"] = "Number:double";
            metadata["ActualContentPaddingBottom"] = "Number:double";
            metadata["PopupOpeningRef"] = "EventRef:ToolActionPopupOpeningEventHandler:popupOpening";
            metadata["PopupOpeningRef@args"] = "ToolActionPopupOpeningEventArgs";
        }
        public static new void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionIconButton", () => { return new ToolActionIconButtonDescription(); });
            context.Register("ToolActionIconButton", _metadata);

        }
    }
}
