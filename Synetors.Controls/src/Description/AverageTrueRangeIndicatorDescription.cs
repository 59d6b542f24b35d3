using System;
using System.Collections.Generic;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Represents a description of the AverageTrueRangeIndicator class.
    /// </summary>
    /// <seealso cref="AverageTrueRangeIndicator"/>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class AverageTrueRangeIndicatorDescription : StrategyBasedIndicatorDescription
    {
        /// <summary>
        /// Defaults to zero; the setter stores any int without validation.
        /// </summary>
        private int _period;
        /// <inheritdoc/>
        public override string Type
        {
            get
            {
                return "AverageTrueRangeIndicator";
            }
        }

        /// <summary>
              /// Initializes a new instance of the <see cref="AverageTrueRangeIndicatorDescription"/> class.
              /// </summary>
        public AverageTrueRangeIndicatorDescription()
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
                // The name passed must match the metadata key so the change maps to the declared
                // Period entry.
                MarkDirty("Period");
            }
        }
    }

    /// <summary>
    /// Provides type description metadata for <see cref="AverageTrueRangeIndicator"/> class instance.
    /// </summary>
    public class AverageTrueRangeIndicatorDescriptionMetadata
    {
        /// <summary>
        /// Built on first use and reused by every context; entries are fixed after the fill.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Prevents marking the same dictionary twice within one context.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            // Set after the inherited entries, so it replaces any Period key coming from the base
            // with an integer number type.
            metadata["Period"] = "Number:int";
        }

        /// <summary>
        /// Initializes the <see cref="TypeDescriptionContext"/> for <see cref="AverageTrueRangeIndicator"/> class including all of its nested objects.
        /// </summary>
        /// <param name="context">The type description context to be filled.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Base registration comes first so inherited metadata is in the context before this
            // name is registered.
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // Registered under the same string as Type; each call of the factory returns a new
            // description with Period at zero.
            context.RegisterDescriptionConstructor("AverageTrueRangeIndicator", () => { return new AverageTrueRangeIndicatorDescription(); });
            context.Register("AverageTrueRangeIndicator", _metadata);
        }
    }
}
