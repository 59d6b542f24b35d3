/*
 * Builds and registers the property table and factory for ImageLoadEventArgsDescription under
 * "ImageLoadEventArgs". It fills the static dictionary once and calls EnsureMetadata before
 * context.Register, so the dictionary passed in is never null.
 */
namespace Synetors.Controls.Description
{
    using Synetors;
    using System.Collections.Generic;

    public class ImageLoadEventArgsDescriptionMetadata
    {
        #region Metadata

        private static Dictionary<string, string> _metadata;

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
            metadata["Status"] = ("ExportedType:string:ImageLoadStatus");
            // Five semicolon-separated names for the ImageLoadStatus exported type named in the
            // Status entry above, held as one string.
            metadata["Status@names"] = ("Unknown;Loading;Completed;Failed;Canceled");
            metadata["Path"] = ("String");
            metadata["Error"] = ("String");
            metadata["DataRef"] = ("(w:Data,p:Data)DataRef");
        }

        #endregion

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "ImageLoadEventArgs",
                delegate
                {
                    return new ImageLoadEventArgsDescription();
                });
        
            context.Register("ImageLoadEventArgs", _metadata);
        }
    }
}
