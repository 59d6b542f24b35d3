/*
 * Builds a single style while the RTF style sheet is read and keeps its ids registered in a
 * StyleTable. A builder comes from Create, which makes a new style under a numeric id, or from
 * TryInitializeFromExisting, which reuses a style already in the table. AppendIGStyleId and
 * AppendStyleName can be called several times to grow the id and the name, because each call adds
 * to what earlier calls left. FinalizeCurrentStyle comes last: it makes sure the style has an id
 * and copies the current character, paragraph and table settings from the interpreter passed as
 * creator.
 */
using System;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    internal class StyleBuilder
    {
        #region Constants

        /// <summary>
        /// Only styles made by Create get this priority; a reused existing style keeps its own.
        /// </summary>
        private const int DefaultStyleSortPriority = 99;

        #endregion Constants

        #region Private members

        private RichTextStyleBase _style;
        private StyleTable _styleTable;

        /// <summary>
        /// True while the style's Id is only the numeric text written by Create; the first
        /// AppendIGStyleId call drops that text so the appended id does not start with the number.
        /// </summary>
        private bool _styleIdIsFromInt;

        #endregion Private members

        #region Constructor

        private StyleBuilder(RichTextStyleBase style, StyleTable styleTable)
        {
            this._style = style;
            this._styleTable = styleTable;
        }

        #endregion Constructor

        #region Public static methods

        /// <summary>
        /// The table maps the numeric id to the new style and sets its Id to the number's text,
        /// without entering that text in the string-id map.
        /// </summary>
        public static StyleBuilder Create<TStyle>(StyleTable styleTable, int id) where TStyle : RichTextStyleBase, new()
        {
            StyleBuilder builder = new StyleBuilder(new TStyle(), styleTable);
            styleTable.SetStyleId(builder._style, id);
            builder._styleIdIsFromInt = true;

            builder._style.SortPriority = DefaultStyleSortPriority;
            return builder;
        }

        /// <summary>
        /// A style found under the id is reused as it is, without checking it against TStyle,
        /// resetting its sort priority or setting the numeric-id flag; otherwise this behaves like
        /// Create.
        /// </summary>
        public static StyleBuilder TryInitializeFromExisting<TStyle>(StyleTable styleTable, int id) where TStyle : RichTextStyleBase, new()
        {
            RichTextStyleBase existingStyle = styleTable[id];
            if (existingStyle != null)
                return new StyleBuilder(existingStyle, styleTable);

            return Create<TStyle>(styleTable, id);
        }

        #endregion Public static methods

        #region Public methods

        /// <summary>
        /// Example: after Create with id 5 the Id is "5"; AppendIGStyleId("ab") first clears the Id
        /// to null, then sets null + "ab", giving "ab"; a later call with "cd" gives "abcd". Each
        /// change goes through the table, which moves the string-id entry to the new value.
        /// </summary>
        public void AppendIGStyleId(string id)
		{
            if (this._styleIdIsFromInt)
			{
				this._styleTable.SetStyleId(this._style, (string)null);
				this._styleIdIsFromInt = false;
			}

            this._styleTable.SetStyleId(this._style, this._style.Id + id);
		}

        /// <summary>
        /// Earlier calls are joined back as Name followed by "," and Aliases, and the new text is
        /// appended before the split at the first comma. Example: "Heading 1,h1" gives Name
        /// "Heading 1" and Aliases "h1"; a second call with "x" builds "Heading 1,h1x", giving
        /// Aliases "h1x". The whole joined text is returned.
        /// </summary>
        public string AppendStyleName(string name)
        {
            if (this._style.Name != null || this._style.Aliases != null)
            {
                string existingName = this._style.Name ?? string.Empty;
                if (this._style.Aliases != null)
                    existingName += "," + this._style.Aliases;

                name = existingName + name;
            }

            int comma = name.IndexOf(',');
            if (comma < 0)
                this._style.Name = name;
            else
            {
                this._style.Name = name.Substring(0, comma);
                this._style.Aliases = name.Substring(comma + 1);
            }

            return name;
        }

        /// <summary>
        /// Does nothing without an interpreter or current character settings. A style that owns
        /// character settings gets its own clone, then the reset matching its kind, then cleanup. A
        /// table style instead gets a clone in the settings of the given table area, which is
        /// allocated if absent.
        /// </summary>
        private void ApplyCharacterSettingsToStyle(ICharacterSettingsInterpreter interpreter, ITableSettingsInterpreter tableInterpreter, TableArea currentTableArea)
        {
            if (interpreter == null || interpreter.CurrentCharacterSettings == null)
                return;

            ICharacterSettingsOwner ownerStyle = this._style as ICharacterSettingsOwner;
            if (ownerStyle != null)
            {
                // We need to make a copy so that we don't overwrite the setting that we
                // are using in the interpreter 
                ownerStyle.CharacterSettings = (CharacterSettings)interpreter.CurrentCharacterSettings.Clone();

                CharacterStyle characterStyle = this._style as CharacterStyle;
                if (characterStyle != null)
                    RichTextObjectHelpers.ResetCharacterStyleCharacterSettingsResolvedFromBasedOn(characterStyle);

                ParagraphStyle paraStyle = this._style as ParagraphStyle;
                if (paraStyle != null)
                    RichTextObjectHelpers.ResetParagraphStyleCharacterSettingsResolvedFromBasedOn(paraStyle);

                // The equals methods coped with the case where one setting was null and the other was not.  Continue to 
                // support this for now
                ownerStyle.CharacterSettings = RtfUtilities.CleanupCharacterSettings(ownerStyle.CharacterSettings);
                return;
            }

            // Reached only when the style does not own character settings directly.
            TableStyle tableStyle = this._style as TableStyle;
            if (tableStyle != null)
            {
                SerializationUtilities.GetAreaSettingsAllocated(tableStyle, currentTableArea).CharacterSettings = (CharacterSettings)interpreter.CurrentCharacterSettings.Clone();
                return;
            }
        }

        /// <summary>
        /// Same steps as the character case, using paragraph settings; only paragraph styles get
        /// the reset step.
        /// </summary>
        private void ApplyParagraphSettingsToStyle(IParagraphSettingsInterpreter interpreter, ITableSettingsInterpreter tableInterpreter, TableArea currentTableArea)
        {
            if (interpreter == null || interpreter.CurrentParagraphSettings == null)
                return;

            IParagraphSettingsOwner ownerStyle = this._style as IParagraphSettingsOwner;
            if (ownerStyle != null)
            {
                // We need to make a copy so that we don't overwrite the setting that we
                // are using in the interpreter 
                ownerStyle.ParagraphSettings = (ParagraphSettings)interpreter.CurrentParagraphSettings.Clone();

                ParagraphStyle paraStyle = this._style as ParagraphStyle;
                if (paraStyle != null)
                    RichTextObjectHelpers.ResetParagraphStyleParagraphSettingsResolvedFromBasedOn(paraStyle);

                // The equals methods coped with the case where one setting was null and the other was not.  Continue to 
                // support this for now
                ownerStyle.ParagraphSettings = RtfUtilities.CleanupParagraphSettings(ownerStyle.ParagraphSettings);
                return;
            }

            TableStyle tableStyle = this._style as TableStyle;
            if (tableStyle != null)
            {
                SerializationUtilities.GetAreaSettingsAllocated(tableStyle, currentTableArea).ParagraphSettings = (ParagraphSettings)interpreter.CurrentParagraphSettings.Clone();
                return;
            }
        }

        /// <summary>
        /// Converts the interpreter's current cell settings, which it allocates on request, into
        /// table-area cell settings for the given area; styles that are not table styles are left
        /// alone.
        /// </summary>
        private void ApplyTableCellSettingsToStyle(ITableSettingsInterpreter interpreter, TableArea currentTableArea)
        {
            if (interpreter == null)
                return;

            TableStyle tableStyle = this._style as TableStyle;
            if (tableStyle != null)
            {
                SerializationUtilities.GetAreaSettingsAllocated(tableStyle, currentTableArea).CellSettings = RichTextObjectHelpers.CreateEquivalentTableAreaCellSettings(interpreter.GetCurrentTableCellSettingsAllocated());
                return;
            }
        }

        /// <summary>
        /// Same as the cell case, for row settings.
        /// </summary>
        private void ApplyTableRowSettingsToStyle(ITableSettingsInterpreter interpreter, TableArea currentTableArea)
        {
            if (interpreter == null)
                return;

            TableStyle tableStyle = this._style as TableStyle;
            if (tableStyle != null)
            {
                SerializationUtilities.GetAreaSettingsAllocated(tableStyle, currentTableArea).RowSettings = RichTextObjectHelpers.CreateEquivalentTableAreaRowSettings(interpreter.GetCurrentTableRowSettingsAllocated());
                return;
            }
        }

        /// <summary>
        /// Same as the cell case, for whole-table settings.
        /// </summary>
        private void ApplyTableSettingsToStyle(ITableSettingsInterpreter interpreter, TableArea currentTableArea)
        {
            if (interpreter == null)
                return;

            TableStyle tableStyle = this._style as TableStyle;
            if (tableStyle != null)
            {
                SerializationUtilities.GetAreaSettingsAllocated(tableStyle, currentTableArea).TableSettings = RichTextObjectHelpers.CreateEquivalentTableAreaTableSettings(interpreter.GetCurrentTableSettingsAllocated());
                return;
            }
        }

        /// <summary>
        /// A style still without an Id gets a new GUID string, registered in the table's string-id
        /// map. The creator is checked against each interpreter interface; a missing interface
        /// gives null and that apply step returns without change. The area defaults to WholeTable.
        /// </summary>
        public void FinalizeCurrentStyle(object creator, TableArea currentTableArea = TableArea.WholeTable)
        {
            // All styles need to have unique Ids.
            if (this._style.Id == null)
                this._styleTable.SetStyleId(this._style, Guid.NewGuid().ToString());

            // Only bother creating the table area settings if we were initialized by a ITableSettingsInterpreter.
            // Otherwise, we yield an empty TableStyle.
            ITableSettingsInterpreter tableInterpreter = creator as ITableSettingsInterpreter;
            // Allocating the area first means a table style finalized by a table interpreter
            // always has an entry for that area, even if the later steps set nothing.
            TableStyle newTableStyle = this._style as TableStyle;
            if (newTableStyle != null && tableInterpreter != null)
                SerializationUtilities.GetAreaSettingsAllocated(newTableStyle, currentTableArea);

            this.ApplyCharacterSettingsToStyle(creator as ICharacterSettingsInterpreter, tableInterpreter, currentTableArea);
            this.ApplyParagraphSettingsToStyle(creator as IParagraphSettingsInterpreter, tableInterpreter, currentTableArea);
            this.ApplyTableCellSettingsToStyle(tableInterpreter, currentTableArea);
            this.ApplyTableRowSettingsToStyle(tableInterpreter, currentTableArea);
            this.ApplyTableSettingsToStyle(tableInterpreter, currentTableArea);
        }

        #endregion Public methods

        #region Public properties

        /// <summary>
        /// The style being built; the same instance throughout, whether new or reused.
        /// </summary>
        public RichTextStyleBase Style
        {
            get { return _style; }
        }

        #endregion Public properties
    }
}
