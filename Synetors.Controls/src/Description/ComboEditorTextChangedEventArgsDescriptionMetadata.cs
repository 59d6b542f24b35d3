/*
 * Registers the text-changed event-args description with a context, which
 * ComboEditorDescriptionMetadata calls because its TextValueChangedRef names these args.
 * EnsureMetadata builds the static dictionary once and checks and marks it on the context, with no
 * dependencies after the mark. FillMetadata leaves the dictionary empty, so only the factory adds
 * anything to the context.
 */
using Synetors.Shared.Serialization;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using Synetors.Shared;
using Synetors.ComponentModel;

namespace Synetors.Controls.Description
{
    public class ComboEditorTextChangedEventArgsDescriptionMetadata
    {
        #region Methods
        private static Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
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
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(@"ComboEditorTextChangedEventArgs", () =>
            {
                return new Synetors.Controls.Description.ComboEditorTextChangedEventArgsDescription();
            });

            context.Register(@"ComboEditorTextChangedEventArgs", _metadata);
        }
        #endregion
    }
}
