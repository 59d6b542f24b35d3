/*
 * Holds paragraph state gathered while reading RTF (nesting level, pending line spacing and tab
 * stop values, the settings object and a style id) so it can be copied as one value.
 */
using System;

namespace Synetors.Documents.RichText.Rtf
{
    internal struct ParagraphSettingsInfo
    {
        public Int32? NestingLevel;
        public Int32? PendingLineSpacing;
        public TabStopAlignment? PendingTabStopAlignment;
        public TabStopLeader? PendingTabStopLeader;
        public ParagraphSettings Settings;
        public String StyleId;

        /// <summary>
        /// A copy of this struct carries the same Settings reference, so this gives the copy its
        /// own clone; when Settings is null nothing happens.
        /// </summary>
        public void CloneSettingsIfPresent()
        {
            if (this.Settings != null)
            {
                this.Settings = (ParagraphSettings)this.Settings.Clone();
            }
        }
    }
}
