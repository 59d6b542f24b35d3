/*
 * Registers a text-input tool action description type with a TypeDescriptionContext. The module's
 * Register forwards to the metadata class, which registers the base ToolActionInfo metadata first.
 * It then builds a static name-to-type dictionary once and registers a constructor and that
 * dictionary under "ToolActionTextInputInfo". The description class holds one string Value and
 * calls MarkDirty whenever it is set.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public partial class ToolActionTextInputDescriptionModule
    {
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            ToolActionTextInputDescriptionMetadata.Register(context);
        }
    }
}

namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public partial class ToolActionTextInputInfoDescription : Synetors.Controls.Description.ToolActionInfoDescription
    {
        [System.Runtime.CompilerServices.DontObfuscateAttribute()] private static bool __marshalByValue = true;

        /// <summary>
        /// The alias is the same string that Type returns and that Register uses as its key.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute()] private static string __marshalByValueAlias = "ToolActionTextInputInfo";
    }
}

namespace Synetors.Controls.Description
{
    public partial class ToolActionTextInputInfoDescription : Synetors.Controls.Description.ToolActionInfoDescription
    {
        private String _value;

        public override String Type
        {
             get
            {
                // This key must match the keys used in
                // ToolActionTextInputInfoDescriptionMetadata.Register, because the constructor and
                // the metadata are registered under the same string.
                return "ToolActionTextInputInfo";
            }
        }

        public ToolActionTextInputInfoDescription() 
        {
        }

        [System.Runtime.CompilerServices.ClientNameAttribute("value")]
        public String Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The field is stored before MarkDirty runs. MarkDirty gets the C# property name
                // "Value", which is also the metadata key, and not the client name "value".
                this._value = value;
                this.MarkDirty("Value");
            }
        }
    }
}

namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    public class ToolActionTextInputInfoDescriptionMetadata
    {
        private static Dictionary<String, String> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            // Only the first call builds the dictionary, and every later context reuses that same
            // instance.
            if (_metadata == null)
            {
                _metadata = new Dictionary<String, String>();
                Synetors.Controls.Description.ToolActionTextInputInfoDescriptionMetadata.FillMetadata(_metadata);
            }
            // If the context already reports this dictionary, the method returns without calling
            // MarkSeen again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
            // Base entries go in first. Because the indexer is used, a base "Value" key would be
            // overwritten rather than throw.
            Synetors.Controls.Description.ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["Value"] = "String";
        }

        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            // The base type is registered first, so its metadata is in place before this type's.
            Synetors.Controls.Description.ToolActionInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // Each call of the factory returns a new description whose Value is null.
            context.RegisterDescriptionConstructor("ToolActionTextInputInfo", delegate () {
                return new Synetors.Controls.Description.ToolActionTextInputInfoDescription();
            });
            context.Register("ToolActionTextInputInfo", _metadata);
        }
    }
}
