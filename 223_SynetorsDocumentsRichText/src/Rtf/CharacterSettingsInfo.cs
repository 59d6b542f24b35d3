/*
 * Bundles character type, complex-script flag, settings and style id; struct copies share one
 * Settings object, so CloneSettingsIfPresent gives a copy its own clone, leaving null alone.
 */
using Itenso.Rtf;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    internal struct CharacterSettingsInfo
    {
        public CharacterType CharacterType;
        public bool IsComplexScript;

        public CharacterSettings Settings;

        public string StyleId;

        public void CloneSettingsIfPresent()
        {
            if (this.Settings != null)
                this.Settings = (CharacterSettings)((RichTextObjectBase)this.Settings).Clone();
        }
    }
}
