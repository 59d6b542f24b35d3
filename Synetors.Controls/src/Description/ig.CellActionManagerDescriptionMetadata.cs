/*
 * Builds and registers the metadata for the abstract CellActionManager type. Register calls
 * EnsureMetadata, which fills a static dictionary with two Boolean entries and marks it seen in
 * the context. Register then hands that dictionary to context.Register under the name
 * CellActionManager, without a description constructor.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class CellActionManagerDescriptionMetadata
    {
        #region PrivateMethods

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The dictionary is built once per process and then shared by every context passed to
            // Register.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            metadata["IsControlPressed"] = "Boolean";
            metadata["IsShiftPressed"] = "Boolean";
        }
		#endregion

		/// <summary>
        /// Registers the CellActionManagerDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.Register("CellActionManager", _metadata);
        }
    }
}
