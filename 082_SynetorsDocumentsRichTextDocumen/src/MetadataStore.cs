namespace Synetors.Documents.RichTextDocumentDesign
{
    using Microsoft.Windows.Design.Metadata;
    using System.Windows;
    using Synetors.Documents.RichText;

    internal partial class MetadataStore : IProvideAttributeTable
    {
        /// <summary>
        /// Registers design-time metadata for the two document adapter types. Callbacks run only
        /// when the designer asks for a type's attributes, so nothing is built for adapters never
        /// placed on a surface.
        /// </summary>
        void AddCustomAttributes(AttributeTableBuilder builder)
        {
            // The false argument to HideInheritedUIProperties is passed unchanged for both
            // adapters; keep the two callbacks in step.
            builder.AddCallback(typeof(Synetors.Documents.RichText.Serialization.CustomBinaryDocumentAdapter), delegate(AttributeCallbackBuilder b)
                {
                    //Hide the UI properties since the control has no UI.
                    DesignTimeHelper.HideInheritedUIProperties(b, false);

                    //hide the Style property since it's not going to be used.
                    DesignTimeHelper.HideProperty(b, "Style");
                });

            // Same hiding as the binary adapter.
            builder.AddCallback(typeof(Synetors.Documents.RichText.Serialization.PlainTextDocumentAdapter), delegate(AttributeCallbackBuilder b)
                {
                    //Hide the UI properties since the control has no UI.
                    DesignTimeHelper.HideInheritedUIProperties(b, false);

                    //hide the Style property since it's not going to be used.
                    DesignTimeHelper.HideProperty(b, "Style");
                });
        }
    }
}
