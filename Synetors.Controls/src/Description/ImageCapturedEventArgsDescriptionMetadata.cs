/*
 * Registers an empty property table and a factory for ImageCapturedEventArgsDescription under
 * "ImageCapturedEventArgs". It uses the same lazy static dictionary and the same
 * EnsureMetadata-then-Register order as the other metadata classes.
 */
namespace Synetors.Controls.Description
{
    using Synetors;
    using System.Collections.Generic;

    public class ImageCapturedEventArgsDescriptionMetadata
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

        /// <summary>
        /// Adds no entries, so the registered dictionary is empty but not null. EnsureMetadata
        /// still builds it only once, because its check looks at the reference, not the count.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }

        #endregion

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "ImageCapturedEventArgs",
                delegate
                {
                    return new ImageCapturedEventArgsDescription();
                });
        
            context.Register("ImageCapturedEventArgs", _metadata);
        }
    }
}
