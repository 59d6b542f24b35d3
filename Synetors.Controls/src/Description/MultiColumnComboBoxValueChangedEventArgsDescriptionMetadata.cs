/*
 * Registers the MultiColumnComboBoxValueChangedEventArgs description with a
 * TypeDescriptionContext. It uses a lazily created static dictionary that stays empty, and on each
 * Register call it adds a factory producing a new description object. The type has no
 * dependencies.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    #pragma warning disable 1998 // Asynchronous method lacks await operators.
    #pragma warning disable 1591 // Missing XML comment.

public class MultiColumnComboBoxValueChangedEventArgsDescriptionMetadata {
    static private Dictionary<string, string> _metadata;
    static private void EnsureMetadata(TypeDescriptionContext context) {
        if (_metadata == null) {
            _metadata = new Dictionary<string, string>();
            FillMetadata(_metadata);
        }

        if (context.HasMetadata(_metadata)) {
            return;
        }

        context.MarkSeen(_metadata);
    }

    /// <summary>
    /// Adds no entries, so the type is registered with an empty dictionary; the one-time fill still
    /// runs.
    /// </summary>
    internal static void FillMetadata(Dictionary<string, string> metadata) {
    }

    public static void Register(TypeDescriptionContext context) {
    	EnsureMetadata(context);
        context.RegisterDescriptionConstructor("MultiColumnComboBoxValueChangedEventArgs", () =>
        {
            return new MultiColumnComboBoxValueChangedEventArgsDescription();
        });
        context.Register("MultiColumnComboBoxValueChangedEventArgs", _metadata);
    }
}

}
