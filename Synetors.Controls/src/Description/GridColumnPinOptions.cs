/*
 * Describes the pin section of a column options panel, adding captions for pinning to the left and
 * to the right on top of the simple-section caption settings. Its metadata builds a 28-entry
 * dictionary from the inherited entries plus these two captions. Register also gives the context a
 * factory that creates an empty GridColumnPinOptionsDescription.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    [DontHide]
    [DontObfuscate]
    public class GridColumnPinOptionsDescription : GridColumnOptionsSimpleSectionBaseDescription
    {
        public override string Type { get { return "GridColumnPinOptions"; } }


        /// <summary>
        /// Plain strings with no default text, so both stay null until set.
        /// </summary>
        string _pinLeftCaption;
        string _pinRightCaption;

        public GridColumnPinOptionsDescription()
        {
        }
        [ClientName("pinLeftCaption")]
        public string PinLeftCaption
        {
            get
            {
                return _pinLeftCaption;
            }
            set
            {
                _pinLeftCaption = value;
                MarkDirty("PinLeftCaption");
            }
        }
        [ClientName("pinRightCaption")]
        public string PinRightCaption
        {
            get
            {
                return _pinRightCaption;
            }
            set
            {
                _pinRightCaption = value;
                MarkDirty("PinRightCaption");
            }
        }

    }

    public class GridColumnPinOptionsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridColumnPinOptionsDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);

        }
        /// <summary>
        /// 26 inherited entries plus PinLeftCaption and PinRightCaption give 28.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GridColumnOptionsSimpleSectionBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["PinLeftCaption"] = "String";
            metadata["PinRightCaption"] = "String";
        }
        /// <summary>
        /// The base registrations run first. By the time this name is registered, the context has
        /// already been given GridColumnOptionsBase, GridColumnOptionsSectionBase and
        /// GridColumnOptionsSimpleSectionBase.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            GridColumnOptionsSimpleSectionBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The lambda builds a fresh description with default field values each time it is
            // invoked. It is keyed by the same name as the metadata on the next line and the value
            // of Type.
            context.RegisterDescriptionConstructor("GridColumnPinOptions", () => new GridColumnPinOptionsDescription());
            context.Register("GridColumnPinOptions", _metadata);
        }
    }
}
