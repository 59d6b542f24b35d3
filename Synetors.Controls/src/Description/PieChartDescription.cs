using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
namespace Synetors.Controls.Description
{
    [DontHide, DontObfuscate]
    public class PieChartDescription : PieChartBaseDescription
    {
        private string _width;
        private string _height;
        private string _background;

        public string Width
        {
            get { return _width; }
            set { _width = value; MarkDirty("Width"); }
        }
        public string Height
        {
            get { return _height; }
            set { _height = value; MarkDirty("Height"); }
        }
        public string Background
        {
            get { return _background; }
            set { _background = value; MarkDirty("Background"); }
        }

        /// <summary>
        /// "PieChart" matches the name under which PieChartDescriptionMetadata registers the
        /// constructor and metadata.
        /// </summary>
        public override string Type
        {
            get { return "PieChart"; }
        }
    }

    /// <summary>
    /// This class handles registering an appropriate type description
    /// constructor for the associated class.  It also handles registering
    /// property description metadata for the type.
    /// </summary>
    public class PieChartDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Registers the other metadata.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            // The _qualifiedName entry ties the "PieChart" description to its platform control
            // type.
            metadata["_qualifiedName"] = "String:Synetors.Controls.Charts.XamPieChart";
            metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
            metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
            // Only the wf prefix has a mapping for Background, converted with a color transform.
            metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
        }

        /// <summary>
        /// Ensures that metadata has been registered.
        /// </summary>
        /// <param name="context">The type description context.</param>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // As with the shared dictionary above, a context that has already seen this metadata
            // is left alone.
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Fills the metadata.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Description Metadata
            PieChartBaseDescriptionMetadata.FillMetadata(metadata);

            // Other Metadata
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// Registers the description metadata and constructor for PieChart.
        /// </summary>
        /// <param name="context">The context.</param>
        static public void Register(TypeDescriptionContext context)
        {
            // The base type is registered before the derived one, so the context holds both
            // descriptions.
            PieChartBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The factory creates a new PieChartDescription on each call, so descriptions never
            // share dirty state.
            context.RegisterDescriptionConstructor("PieChart", () => { return new PieChartDescription(); });
            context.Register("PieChart", _metadata);
        }
    }
}
