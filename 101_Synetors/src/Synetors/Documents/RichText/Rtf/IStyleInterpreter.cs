using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Indicates an interpreter that can manage <see cref="RichTextStyleBase"/>s.
    /// </summary>
    internal interface IStyleInterpreter
    {
        /// <summary>
        /// Gets the current style which is not intended for modification, such as adding new items to
        /// its <see cref="RichTextStyleBase.StyleProperties"/> collection.
        /// </summary>
        /// <remarks>To modify the current style, use <see cref="CharacterSettingsInterpreter.GetCurrentStyleAllocated()"/> 
        /// and/or <see cref="CharacterSettingsInterpreter.SetCurrentStyle(RichTextStyleBase)"/> 
        /// to save the changes.</remarks>
        RichTextStyleBase GetCurrentStyleAllocated();

        /// <summary>
        /// Gets the style table.
        /// </summary>
        StyleTable StyleTable { get; }
    }
}
