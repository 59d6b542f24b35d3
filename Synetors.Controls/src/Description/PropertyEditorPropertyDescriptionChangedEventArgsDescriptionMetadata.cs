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
    /// A metadata describing a PropertyEditorPropertyDescriptionChangedEventArgs.
    /// </summary>
    public class PropertyEditorPropertyDescriptionChangedEventArgsDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;
		static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

			// Returns early when this context has already registered the dictionary.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Unknown leaves the value kind open to match the object-typed NewValue.
            metadata["NewValue"] = "Unknown";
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

			// Both registrations use the same name as the description's Type property.
			context.RegisterDescriptionConstructor("PropertyEditorPropertyDescriptionChangedEventArgs", () => new PropertyEditorPropertyDescriptionChangedEventArgsDescription() );
			
			context.Register("PropertyEditorPropertyDescriptionChangedEventArgs", _metadata);
		}
    }
}
