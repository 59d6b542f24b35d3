namespace Synetors.Documents.RichText.Rtf
{ 
    /// <summary>
    /// Indicates an interpreter that controls borders in the RTF document.
    /// </summary>
    internal interface IBorderInterpreter
    {
        /// <summary>
        /// Gets the color info at the specified index.
        /// </summary>
        /// <param name="colorIndex">The index of the color to return.</param>
        /// <returns>The specified <see cref="ColorInfo"/> or null if the specified index could not be found.</returns>
        ColorInfo GetColorInfo(int colorIndex);

        /// <summary>
        /// Gets the current border settings which is not intended to be changed by the consumers.
        /// </summary>
        /// <returns>Note: do not modify the returned object as it is not preserved anywhere. To change the border settings call the <see cref="IParagraphSettingsInterpreter.SetCurrentBorder"/> method after you've changed the border settings and/or call <see cref="IParagraphSettingsInterpreter.GetCurrentBorderAllocated"/>.</returns>
        RichTextBorder GetCurrentBorderAllocated();

        /// <summary>
        /// Sets the current border settings.
        /// </summary>
        /// <param name="border">The border to set.</param>
		void SetCurrentBorder(RichTextBorder border);
    }
}
