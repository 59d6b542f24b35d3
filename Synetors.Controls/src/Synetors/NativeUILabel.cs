namespace Synetors
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;

    /// <summary>
    /// NativeUIComponent that displays a label.
    /// </summary>
    internal class NativeUILabel : NativeUIComponent
    {
        /// <summary>
        /// Gets a value indicating the type of NativeUIComponent.
        /// </summary>
        public override NativeUIComponentBuiltInType Type => NativeUIComponentBuiltInType.Label;

        /// <summary>
        /// Gets or sets the text that will be displayed by the label.
        /// </summary>
        public string Text
        {
            get => (string)this.GetBuiltInValue(NativeUIBuiltInProperties.Text);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.Text, value);
        }

        /// <summary>
        /// Gets or sets the font info that will be applied to the text.
        /// </summary>
        public FontInfo FontInfo
        {
            get => (FontInfo)this.GetBuiltInValue(NativeUIBuiltInProperties.FontInfo);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.FontInfo, value);
        }
        
        /// <summary>
        /// Gets or sets a value whether the text should wrap within the available area of the label.
        /// </summary>
        public bool IsWrapEnabled
        {
            // Unboxing to bool throws if the flag was never stored, because the store then returns
            // null.
            get => (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.IsWrapEnabled);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.IsWrapEnabled, value);
        }

        /// <summary>
        /// Gets or sets a value whether the text should be trimmed if it overflows the available area of the label.
        /// </summary>
        public bool IsTextTrimmed
        {
            // Same as wrap: an unset value fails the cast instead of reading as false.
            get => (bool)this.GetBuiltInValue(NativeUIBuiltInProperties.IsTextTrimmed);

            set => this.SetBuiltInValue(NativeUIBuiltInProperties.IsTextTrimmed, value);
        }
    }
}
