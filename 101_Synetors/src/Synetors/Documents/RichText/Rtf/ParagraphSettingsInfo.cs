using System.Windows;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Encapsulates details about paragraph settings while an RTF document is being interpreted.
    /// </summary>
	internal struct ParagraphSettingsInfo
    {
        public int? NestingLevel;
        public int? PendingLineSpacing;
        public TabStopAlignment? PendingTabStopAlignment;
        public TabStopLeader? PendingTabStopLeader;
        public ParagraphSettings Settings;
        public string StyleId;

        /// <summary>
        /// This is a struct, so its copies share one Settings reference. Cloning gives this copy
        /// its own settings before they are changed.
        /// </summary>
        public void CloneSettingsIfPresent()
        {
            if (this.Settings != null)
                this.Settings = (ParagraphSettings)this.Settings.Clone();
        }
    }
}
