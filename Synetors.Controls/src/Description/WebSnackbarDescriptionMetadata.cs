/*
 * Registers WebSnackbar with a factory for WebSnackbarDescription. Its table is the alert-like
 * base entries followed by the snackbar's tag, qualified name, ActionText and the ActionRef event.
 * Register registers the alert-like base first. EnsureMetadata then fills the table once and, for
 * a context that does not yet report it, marks it and registers VoidEventArgs, the argument type
 * of ActionRef.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSnackbarDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
            VoidEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first, so the snackbar's __qualifiedNameTS and __tagNameWC
            // replace any inherited entries with those keys.
            WebBaseAlertLikeDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:Snackbar";
            metadata["__tagNameWC"] = "String:igc-snackbar";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["ActionText"] = "String";
            metadata["ActionRef"] = "EventRef:VoidHandler:action";
            metadata["ActionRef@args"] = "VoidEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            WebBaseAlertLikeDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSnackbar", () => new WebSnackbarDescription());
            context.Register("WebSnackbar", _metadata);
        }
    }
}
