namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using Synetors.Controls.Interactions;
    using Synetors.Description;
    using Synetors.Controls.Layouts;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.ComponentModel;
    using System.Windows.Automation.Peers;
    using System.Runtime.CompilerServices;
    using Synetors;
    using Synetors.Controls.Schedules;
    using Synetors.Controls.Primitives;
    using Synetors.Controls.Charts;
    /// <summary>
    /// A metadata describing a PropertyEditorDescriptionObject.
    /// </summary>
    public class PropertyEditorDescriptionObjectDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;
		/// <summary>
		/// Builds the shared metadata dictionary once per process, then records it as seen in this
		/// context so repeated registrations stop early.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The static dictionary is filled lazily on first use and then reused by every
            // context.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

			// A context that has already seen this dictionary returns here, which ends recursion
			// when types reference each other.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
			PropertyEditorPropertyDescriptionDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["DescriptionType"] = "String";
            // The collection entry names the element type PropertyEditorPropertyDescription, so
            // that type must also be registered for this property to be rebuilt.
            metadata["Properties"] = "Collection:PropertyEditorPropertyDescription:PropertyEditorPropertyDescriptionCollection:PropertyEditorPropertyDescription";
        }
        /// <summary>registers the metadata in the given context.</summary>
		/// <param name="context">The context in which to make the registration.</param>
		/// <remarks>Calling this overload not only registers this metadata but also
		/// any metadata and dependent metadata referenced in this type along with
		/// corresponding registrations for the type description constructor to
		/// identify the type.</remarks>
		public static void Register(TypeDescriptionContext context)
        {
            // Metadata is ensured before the constructor and type are registered, so the
            // dictionary is never null at the Register call.
            EnsureMetadata(context);

			// The factory lets the context create an empty description from the type name when
			// reading stored data.
			context.RegisterDescriptionConstructor("PropertyEditorDescriptionObject", () => new PropertyEditorDescriptionObjectDescription() );
			
			context.Register("PropertyEditorDescriptionObject", _metadata);
		}
    }
}
