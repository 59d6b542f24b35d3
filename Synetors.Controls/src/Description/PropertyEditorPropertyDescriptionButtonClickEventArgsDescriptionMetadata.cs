namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using Synetors.Controls.Interactions;
    using Synetors.Description;
    using Synetors.Controls.Layouts;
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
    /// A metadata describing a PropertyEditorPropertyDescriptionButtonClickEventArgs.
    /// </summary>
    public class PropertyEditorPropertyDescriptionButtonClickEventArgsDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;
		static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

			// Even with an empty dictionary, the seen check keeps a context from handling this
			// type twice.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Empty on purpose, since the argument description has no properties; the type is still
        /// registered so a constructor can be found by name.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
        }
        /// <summary>registers the metadata in the given context.</summary>
		/// <param name="context">The context in which to make the registration.</param>
		/// <remarks>Calling this overload not only registers this metadata but also
		/// any metadata and dependent metadata referenced in this type along with
		/// corresponding registrations for the type description constructor to
		/// identify the type.</remarks>
		public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

			// Lets the context rebuild these arguments from the type name alone.
			context.RegisterDescriptionConstructor("PropertyEditorPropertyDescriptionButtonClickEventArgs", () => new PropertyEditorPropertyDescriptionButtonClickEventArgsDescription() );
			
			context.Register("PropertyEditorPropertyDescriptionButtonClickEventArgs", _metadata);
		}
    }
}
