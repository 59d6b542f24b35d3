using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Indicates an interpreter for processing RTF paragraph settings.
    /// </summary>
    internal interface IParagraphSettingsInterpreter : IBorderInterpreter
    {        
        /// <summary>
        /// Gets or sets the current paragraph nesting level.
        /// </summary>
        int? CurrentParagraphNestingLevel { get; set; }

        /// <summary>
        /// Gets or sets the current <see cref="ParagraphSettings"/> that
        /// can be manipulated.
        /// </summary>
        ParagraphSettings CurrentParagraphSettings { get; set; }

        /// <summary>
        /// Gets the current <see cref="ParagraphSettings"/> that
        /// can be manipulated.
        /// </summary>
        /// <remarks>
        /// The returned settings are already in the glyph hierarchy but still need
        /// to be applied if changes are made.
        /// </remarks>
        ParagraphSettings GetCurrentParagraphSettingsAllocated();

        /// <summary>
        /// Gets or sets a pending line spacing value.
        /// </summary>
        int? PendingLineSpacing { get; set; }

        /// <summary>
        /// Gets or sets the pending <see cref="TabStopAlignment"/>.
        /// </summary>
        TabStopAlignment? PendingTabStopAlignment { get; set; }

        /// <summary>
        /// Gets or sets the pending <see cref="TabStopLeader"/>.
        /// </summary>
        TabStopLeader? PendingTabStopLeader { get; set; }
    }
}
