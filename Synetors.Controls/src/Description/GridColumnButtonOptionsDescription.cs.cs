/*
 * Describes the button section of a grid column options set: captions for the apply and cancel
 * buttons and string references to their click handlers. It derives from the options section base
 * description, so its metadata class fills the base entries first and registers the base type
 * before this one. The two click references are described as event references, each with a
 * companion @args key naming its argument type. EnsureMetadata registers the metadata of those
 * argument types on the first pass for a context.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GridColumnButtonOptionsDescription : GridColumnOptionsSectionBaseDescription
    {
        private string _applyButtonCaption;
        private string _cancelButtonCaption;
        /// <summary>
        /// These field names drop the Ref suffix that the properties carry; MarkDirty and the
        /// metadata use the property names.
        /// </summary>
        private string _applyButtonClick;
        private string _cancelButtonClick;

        public override string Type
        {
            get {
                return "GridColumnButtonOptions";
            }
        }

        public GridColumnButtonOptionsDescription()
        {
        }

        [ClientName("applyButtonCaption")]
        public string ApplyButtonCaption
        {
            get { return _applyButtonCaption; }
            set
            {
                _applyButtonCaption = value;
                MarkDirty("ApplyButtonCaption");
            }
        }

        [ClientName("cancelButtonCaption")]
        public string CancelButtonCaption
        {
            get { return _cancelButtonCaption; }
            set
            {
                _cancelButtonCaption = value;
                MarkDirty("CancelButtonCaption");
            }
        }

        /// <summary>
        /// The handler is held as a string reference, not a delegate, so nothing here can invoke
        /// it.
        /// </summary>
        [NativeProperty]
        [ClientName("applyButtonClickRef")]
        public string ApplyButtonClickRef
        {
            get { return _applyButtonClick; }
            set
            {
                _applyButtonClick = value;
                MarkDirty("ApplyButtonClickRef");
            }
        }

        [NativeProperty]
        [ClientName("cancelButtonClickRef")]
        public string CancelButtonClickRef
        {
            get { return _cancelButtonClick; }
            set
            {
                _cancelButtonClick = value;
                MarkDirty("CancelButtonClickRef");
            }
        }
    }

    public class GridColumnButtonOptionsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            ApplyButtonClickEventArgsDescriptionMetadata.Register(context);
            // Both argument types are registered after MarkSeen, apply before cancel, and only
            // when the context had not yet reported this dictionary.
            CancelButtonClickEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Base entries go in first, so a same-named key below would replace the inherited one.
            GridColumnOptionsSectionBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["ApplyButtonCaption"] = "String";
            metadata["CancelButtonCaption"] = "String";
            metadata["ApplyButtonClickRef"] = "EventRef:ApplyButtonClickEventHandler:applyButtonClick";
            // The @args key sits next to its EventRef entry and names the argument type the
            // handler receives, matching the type registered in EnsureMetadata.
            metadata["ApplyButtonClickRef@args"] = "ApplyButtonClickEventArgs";
            metadata["CancelButtonClickRef"] = "EventRef:CancelButtonClickEventHandler:cancelButtonClick";
            metadata["CancelButtonClickRef@args"] = "CancelButtonClickEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            GridColumnOptionsSectionBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridColumnButtonOptions", () => { return new GridColumnButtonOptionsDescription(); });
            context.Register("GridColumnButtonOptions", _metadata);
        }
    }
}
