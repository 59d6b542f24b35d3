/*
 * Records the old and new step index of a step change as two doubles, registered under
 * "WebActiveStepChangingEventArgsDetail". Each setter stores its value and calls MarkDirty with
 * the C# property name. The metadata class fills one static dictionary on first use and depends on
 * no other type. Register always passes the constructor and the dictionary to the context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using Synetors.Controls;
using Synetors.Controls.DescriptionBase;
using Synetors.Controls.Editors;
namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class WebActiveStepChangingEventArgsDetailDescription : Description
    {
        public virtual string Type { get { return "WebActiveStepChangingEventArgsDetail"; } }

        /// <summary>
        /// The setters do not compare old and new values; setting both to the same number is stored
        /// as given and still marks each dirty.
        /// </summary>
        private double _oldIndex;
        private double _newIndex;

        [ClientName("oldIndex")]
        public double OldIndex
        {
            get { return _oldIndex; }
            set { _oldIndex = value; MarkDirty("OldIndex"); }
        }

        [ClientName("newIndex")]
        public double NewIndex
        {
            get { return _newIndex; }
            set { _newIndex = value; MarkDirty("NewIndex"); }
        }
        /// <summary>
        /// Mirrors the "__marshalByValue" metadata key; the alias equals the "__qualifiedNameTS"
        /// value.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "ActiveStepChangingEventArgsDetail";
    }

    public class WebActiveStepChangingEventArgsDetailDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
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

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ActiveStepChangingEventArgsDetail";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            // Both indexes are recorded as Number:double, matching the double fields of the
            // description.
            metadata["OldIndex"] = "Number:double";
            metadata["NewIndex"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActiveStepChangingEventArgsDetail", delegate { return new WebActiveStepChangingEventArgsDetailDescription(); });
            context.Register("WebActiveStepChangingEventArgsDetail", _metadata);
        }
    }
}
