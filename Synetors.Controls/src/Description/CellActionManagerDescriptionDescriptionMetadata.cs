/*
 * Builds a string-to-string metadata dictionary once, on the first Register call, and hands that
 * same shared dictionary to each context under the key "CellActionManagerDescription".
 */
using System.Collections.Generic;
using Synetors.Controls.Design;

namespace Synetors.Controls.Description
{
    public class CellActionManagerDescriptionDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Only the first caller's context fills the dictionary, and later contexts reuse it.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(context, _metadata);
            }
        }
        
        internal static void FillMetadata( TypeDescriptionContext context, Dictionary<string, string> metadata )
        {
        }

        public static void Register(TypeDescriptionContext context)
        {
            // This has to run first so that _metadata is not null when it is passed to
            // context.Register.
            EnsureMetadata(context);
            context.Register("CellActionManagerDescription", _metadata);
        }
    }
}
