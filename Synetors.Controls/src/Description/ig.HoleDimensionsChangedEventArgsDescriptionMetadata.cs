/*
 * Registers HoleDimensionsChangedEventArgs with a context through two things: a constructor
 * returning a new, property-less description, and a metadata dictionary. The dictionary stays
 * empty because FillMetadata adds nothing.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class HoleDimensionsChangedEventArgsDescriptionMetadata
    {
        #region PrivateMethods

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            // An empty dictionary still takes the same HasMetadata and MarkSeen path as a filled
            // one.
            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
        }
		#endregion

		/// <summary>
        /// Registers the HoleDimensionsChangedEventArgsDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("HoleDimensionsChangedEventArgs", () =>
            {
                return new HoleDimensionsChangedEventArgsDescription();
            });

            // The dictionary is registered even though it is empty, after the constructor, in the
            // same order used by the other concrete types.
            context.Register("HoleDimensionsChangedEventArgs", _metadata);
        }
    }
}
