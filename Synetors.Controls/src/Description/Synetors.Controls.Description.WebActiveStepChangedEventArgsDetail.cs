/*
 * Records the index of the newly active step as a single double value, registered under
 * "WebActiveStepChangedEventArgsDetail". The setter stores the value and calls MarkDirty with
 * "Index". The metadata class fills a static dictionary on first use and registers no other type.
 * Register passes both the constructor and the dictionary to the context on every call.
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
    public class WebActiveStepChangedEventArgsDetailDescription : Description
    {
        public virtual string Type { get { return "WebActiveStepChangedEventArgsDetail"; } }

        /// <summary>
        /// A double, so the setter accepts fractional, negative or NaN values with no check.
        /// </summary>
        private double _index;

        [ClientName("index")]
        public double Index
        {
            get { return _index; }
            set { _index = value; MarkDirty("Index"); }
        }
        /// <summary>
        /// Mirrors the "__marshalByValue" key set in FillMetadata; the alias equals the
        /// "__qualifiedNameTS" name.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "ActiveStepChangedEventArgsDetail";
    }

    public class WebActiveStepChangedEventArgsDetailDescriptionMetadata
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
            metadata["__qualifiedNameTS"] = "String:ActiveStepChangedEventArgsDetail";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            // Besides the marshaling flag, this dictionary also carries the "__skipSuffix" flag,
            // stored like the others as a bare "Boolean".
            metadata["__skipSuffix"] = "Boolean";
            metadata["Index"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActiveStepChangedEventArgsDetail", delegate { return new WebActiveStepChangedEventArgsDetailDescription(); });
            context.Register("WebActiveStepChangedEventArgsDetail", _metadata);
        }
    }
}
