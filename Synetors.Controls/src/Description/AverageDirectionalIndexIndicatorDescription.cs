using System;
using System.Collections.Generic;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Represents a description of the AverageDirectionalIndexIndicator class.
    /// </summary>
    /// <seealso cref="AverageDirectionalIndexIndicator"/>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class AverageDirectionalIndexIndicatorDescription : StrategyBasedIndicatorDescription
    {
        /// <summary>
        /// Defaults to zero until set; the setter performs no range check, so any int, including
        /// zero or negative, is stored.
        /// </summary>
        private int _period;
        /// <inheritdoc/>
        public override string Type
        {
            get
            {
                return "AverageDirectionalIndexIndicator";
            }
        }

        /// <summary>
              /// Initializes a new instance of the <see cref="AverageDirectionalIndexIndicatorDescription"/> class.
              /// </summary>
        public AverageDirectionalIndexIndicatorDescription()
        { }

        [System.Runtime.CompilerServices.ClientNameAttribute("period")]
        /// <summary>
        /// Gets or sets the value of the Period property.
        /// </summary>
        public int Period
        {
            get
            {
                return _period;
            }
            set
            {
                _period = value;
                // Records the change by property name so it can be told apart from values never
                // assigned; the name must match the metadata key.
                MarkDirty("Period");
            }
        }
    }

    /// <summary>
    /// Provides type description metadata for <see cref="AverageDirectionalIndexIndicator"/> class instance.
    /// </summary>
    public class AverageDirectionalIndexIndicatorDescriptionMetadata
    {
        /// <summary>
        /// Filled once and shared across contexts; the Period entry is added after the inherited
        /// ones.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already holds this dictionary is not marked again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            // Written after the base fill, so this entry overrides any inherited Period key; the
            // value names an integer number type.
            metadata["Period"] = "Number:int";
        }

        /// <summary>
        /// Initializes the <see cref="TypeDescriptionContext"/> for <see cref="AverageDirectionalIndexIndicator"/> class including all of its nested objects.
        /// </summary>
        /// <param name="context">The type description context to be filled.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The strategy-based indicator chain registers first so its entries exist before this
            // type is added.
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The key matches the Type string so a name lookup creates this description with
            // Period left at zero.
            context.RegisterDescriptionConstructor("AverageDirectionalIndexIndicator", () => { return new AverageDirectionalIndexIndicatorDescription(); });
            context.Register("AverageDirectionalIndexIndicator", _metadata);
        }
    }
}
