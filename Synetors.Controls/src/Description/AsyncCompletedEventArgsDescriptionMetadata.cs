/*
 * Registers the async completion event type with an empty table, since FillMetadata adds nothing,
 * together with a constructor that returns a new AsyncCompletedEventArgsDescription. The empty
 * dictionary still goes through the same create-once, seen-check flow as the other metadata
 * classes.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    public partial class AsyncCompletedEventArgsDescriptionMetadata
        {
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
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
        /// Leaves the dictionary empty, so the registered table has zero entries.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
            {
            }

        public static void Register(TypeDescriptionContext context)
            {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("AsyncCompletedEventArgs", () =>
                {
                return new AsyncCompletedEventArgsDescription();
                });
            context.Register("AsyncCompletedEventArgs", _metadata);
            }
        }
}
