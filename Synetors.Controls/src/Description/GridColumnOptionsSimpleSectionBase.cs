/*
 * Extends the section layer with a caption text and a flag for showing it; in this code the pin
 * and sort sections build on this layer. Each setter stores the value and calls MarkDirty with the
 * property name. The metadata class fills in the inherited section entries first and then adds
 * Caption and ShowCaption. Register registers the whole base chain before its own name,
 * "GridColumnOptionsSimpleSectionBase".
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
    public abstract class GridColumnOptionsSimpleSectionBaseDescription : GridColumnOptionsSectionBaseDescription
    {
        public override string Type { get { return "GridColumnOptionsSimpleSectionBase"; } }


        /// <summary>
        /// Null and false until set. The two fields are independent, so a caption can be stored
        /// while ShowCaption stays false.
        /// </summary>
        string _caption;
        bool _showCaption;

        public GridColumnOptionsSimpleSectionBaseDescription()
        {
        }
        /// <summary>
        ///  Gets or sets a value controlling what label gets shown.
        /// </summary>
        [ClientName("caption")]
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                MarkDirty("Caption");
            }
        }
        /// <summary>
        ///  Gets or sets a value controlling whether or not a label is displayed.
        /// </summary>
        [ClientName("showCaption")]
        public bool ShowCaption
        {
            get
            {
                return _showCaption;
            }
            // Like Caption's setter, stores the value without comparing it to the current one, so
            // an unchanged assignment still calls MarkDirty.
            set
            {
                _showCaption = value;
                MarkDirty("ShowCaption");
            }
        }

    }

    public class GridColumnOptionsSimpleSectionBaseDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridColumnOptionsSimpleSectionBaseDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);

        }
        /// <summary>
        /// The section FillMetadata supplies 24 inherited entries, and these two bring the total to
        /// 26. Because they are added last, they would replace any inherited key with the same
        /// name.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GridColumnOptionsSectionBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["Caption"] = "String";
            metadata["ShowCaption"] = "Boolean";
        }
        /// <summary>
        /// Registers from the top down: GridColumnOptionsBase, then GridColumnOptionsSectionBase,
        /// then this name. No description constructor is registered here, matching the abstract
        /// description class.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            GridColumnOptionsSectionBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("GridColumnOptionsSimpleSectionBase", _metadata);
        }
    }
}
