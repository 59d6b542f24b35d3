using System;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Helper class to aid in creating rich text styles.
    /// </summary>
    internal class StyleBuilder
    {
        /// <summary>
        /// Styles read from the RTF get this priority; styles made elsewhere may use a different
        /// one.
        /// </summary>
        const int DefaultStyleSortPriority = 99;

        RichTextStyleBase _style;
        StyleTable _styleTable;
        /// <summary>
        /// True while the style's Id is still the decimal form of its RTF number, so the first
        /// appended ID replaces it instead of extending it.
        /// </summary>
        Boolean _styleIdIsFromInt;

        private StyleBuilder(RichTextStyleBase style, StyleTable styleTable)
        {
            _style = style;
            _styleTable = styleTable;
        }

        public static StyleBuilder Create<TStyle>(StyleTable styleTable, int id)
            where TStyle : RichTextStyleBase, new()
        {
            StyleBuilder result = new StyleBuilder(new TStyle(), styleTable);
            // Registers the style under its RTF number so links and later lookups by that number
            // find it.
            styleTable.SetStyleId(result._style, id);
            result._styleIdIsFromInt = true;

            // Assign a sort priority of 99, since we can assume this style
            // was specified in the RTF document.
            result._style.SortPriority = DefaultStyleSortPriority;

            return result;
        }

        public static StyleBuilder TryInitializeFromExisting<TStyle>(
            StyleTable styleTable, int id)
            where TStyle : RichTextStyleBase, new()
        {
            // Reuses a style already registered under this RTF number, so a second definition adds
            // to it rather than making a duplicate.
            var existingStyle = styleTable[id];

            if (existingStyle != null)
                return new StyleBuilder(existingStyle, styleTable);

            return Create<TStyle>(styleTable, id);
        }

        /// <summary>
        /// Appends the provided IG Style ID to the current style's ID.
        /// </summary>
        /// <param name="id"></param>
        public void AppendIGStyleId(String id)
        {
            // Clearing the Id first also removes the numeric Id from the string lookup, so the new
            // Id does not start with the RTF number.
            if (_styleIdIsFromInt)
            {
                // Reset the ID, since we want ID = GUID + IGSTYLEID (when an IG Style ID is present)
                _styleTable.SetStyleId(_style, (String)null);
                _styleIdIsFromInt = false;
            }

            // After a reset the Id is null, and concatenating null gives just the appended ID;
            // later calls keep appending.
            _styleTable.SetStyleId(_style, _style.Id + id);
        }

        /// <summary>
        /// Appends the name of a style to the current style's name.
        /// </summary>
        /// <param name="name">The name to append.</param>
        /// <returns>The combined name (note: because the combined name is cached as the style's name or aliases, this is needed).</returns>
        /// <remarks>Names can contain aliases separated with commas. This method sets the name and aliases fields appropriately for the combined name.</remarks>
        public String AppendStyleName(String name)
        {
            // Name text can arrive in several pieces, so earlier pieces are joined back, aliases
            // included, before the new piece is added.
            if (_style.Name != null || _style.Aliases != null)
            {
                String combinedName = _style.Name ?? String.Empty;
                if (_style.Aliases != null)
                    combinedName += "," + _style.Aliases;

                // For example, Name "Head" with no aliases plus "ing 1,H1" gives "Heading 1,H1":
                // Name "Heading 1", Aliases "H1".
                name = combinedName + name;
            }

            // Only the first comma splits, so any later commas stay inside Aliases.
            int indexOfComma = name.IndexOf(',');
            if (indexOfComma < 0)
            {
                _style.Name = name;
            }
            else
            {
                _style.Name = name.Substring(0, indexOfComma);
                _style.Aliases = name.Substring(indexOfComma + 1);
            }

            return name;
        }

        private void ApplyCharacterSettingsToStyle(ICharacterSettingsInterpreter interpreter, ITableSettingsInterpreter tableInterpreter, TableArea currentTableArea)
        {
            if (interpreter == null ||
                interpreter.CurrentCharacterSettings == null)
                return;

            ICharacterSettingsOwner elementSettingsOwner;
            TableStyle tableStyle;
            if (null != (elementSettingsOwner = _style as ICharacterSettingsOwner))
            {
                // Cloned so later changes to the interpreter's current settings do not reach the
                // style.
                elementSettingsOwner.CharacterSettings = (CharacterSettings)interpreter.CurrentCharacterSettings.Clone();

                // Reset any character settings that are resolved by the BasedOn cascade,
                // so we only save off the ones that are different than the BasedOn style.

                var characterStyle = _style as CharacterStyle;
                // The reset needs the settings already on the style, which is why it runs after
                // the clone and before cleanup.
                if (characterStyle != null)
                    RichTextObjectHelpers.ResetCharacterStyleCharacterSettingsResolvedFromBasedOn(characterStyle);

                var paragraphStyle = _style as ParagraphStyle;
                if (paragraphStyle != null)
                    RichTextObjectHelpers.ResetParagraphStyleCharacterSettingsResolvedFromBasedOn(paragraphStyle);

                // Finally, clean up those settings to get rid of particularly large values.
                elementSettingsOwner.CharacterSettings = RtfUtilities.CleanupCharacterSettings(elementSettingsOwner.CharacterSettings);
            }
            else if (null != (tableStyle = _style as TableStyle))
            {
                // Table styles keep settings per table area, so they go into the area that is
                // being read.
                var areaSettings = tableStyle.GetAreaSettingsAllocated(currentTableArea);
                areaSettings.CharacterSettings = (CharacterSettings)interpreter.CurrentCharacterSettings.Clone();
            }
        }

        private void ApplyParagraphSettingsToStyle(IParagraphSettingsInterpreter interpreter, ITableSettingsInterpreter tableInterpreter, TableArea currentTableArea)
        {
            if (interpreter == null ||
                interpreter.CurrentParagraphSettings == null)
                return;

            IParagraphSettingsOwner elementSettingsOwner;
            TableStyle tableStyle;
            if (null != (elementSettingsOwner = _style as IParagraphSettingsOwner))
            {
                // Cloned so the interpreter can keep changing its current settings without
                // touching the style.
                elementSettingsOwner.ParagraphSettings = (ParagraphSettings)interpreter.CurrentParagraphSettings.Clone();

                // Reset any paragraph settings that are resolved by the BasedOn cascade,
                // so we only save off the ones that are different than the BasedOn style.

                var paragraphStyle = _style as ParagraphStyle;
                if (paragraphStyle != null)
                    RichTextObjectHelpers.ResetParagraphStyleParagraphSettingsResolvedFromBasedOn(paragraphStyle);

                // Finally, clean up those settings to get rid of unnecessary settings.
                elementSettingsOwner.ParagraphSettings = RtfUtilities.CleanupParagraphSettings(elementSettingsOwner.ParagraphSettings);
            }
            else if (null != (tableStyle = _style as TableStyle))
            {
                var areaSettings = tableStyle.GetAreaSettingsAllocated(currentTableArea);
                areaSettings.ParagraphSettings = (ParagraphSettings)interpreter.CurrentParagraphSettings.Clone();
            }
        }

        private void ApplyTableCellSettingsToStyle(ITableSettingsInterpreter interpreter, TableArea currentTableArea)
        {
            if (interpreter == null)
                return;
            
            var tableStyle = _style as TableStyle;
            if (tableStyle != null)
            {
                var areaSettings = tableStyle.GetAreaSettingsAllocated(currentTableArea);
                // Converted to the area form that table styles store, not kept as the
                // interpreter's own object.
                areaSettings.CellSettings  = RichTextObjectHelpers.CreateEquivalentTableAreaCellSettings(interpreter.GetCurrentTableCellSettingsAllocated());
            }
        }

        private void ApplyTableRowSettingsToStyle(ITableSettingsInterpreter interpreter, TableArea currentTableArea)
        {
            if (interpreter == null)
                return;
            
            var tableStyle = _style as TableStyle;
            if (tableStyle != null)
            {
                var areaSettings = tableStyle.GetAreaSettingsAllocated(currentTableArea);
                areaSettings.RowSettings  = RichTextObjectHelpers.CreateEquivalentTableAreaRowSettings(interpreter.GetCurrentTableRowSettingsAllocated());
            }
        }

        private void ApplyTableSettingsToStyle(ITableSettingsInterpreter interpreter, TableArea currentTableArea)
        {
            if (interpreter == null)
                return;
            
            var tableStyle = _style as TableStyle;
            if (tableStyle != null)
            {
                var areaSettings = tableStyle.GetAreaSettingsAllocated(currentTableArea);
                areaSettings.TableSettings  = RichTextObjectHelpers.CreateEquivalentTableAreaTableSettings(interpreter.GetCurrentTableSettingsAllocated());
            }
        }

        /// <summary>
        /// Call once all of the style's tags are read; it copies whatever settings the creator
        /// holds at that moment.
        /// </summary>
        public void FinalizeCurrentStyle(Object creator, TableArea currentTableArea = TableArea.None)
        {
            // A style left with no Id still gets a unique one, so it can be stored and linked.
            if (_style.Id == null)
            {
                _styleTable.SetStyleId(_style, Guid.NewGuid().ToString());
            }

            var tableInterpreter = creator as ITableSettingsInterpreter;
            var tableStyle = _style as TableStyle;
            if (tableStyle != null && tableInterpreter != null)
            {
                // Allocates the area's settings even if none of the steps below fills them, so the
                // area always exists on the style.
                tableStyle.GetAreaSettingsAllocated(currentTableArea);
            }

            ApplyCharacterSettingsToStyle(creator as ICharacterSettingsInterpreter, tableInterpreter, currentTableArea);
            ApplyParagraphSettingsToStyle(creator as IParagraphSettingsInterpreter, tableInterpreter, currentTableArea);
            ApplyTableCellSettingsToStyle(tableInterpreter, currentTableArea);
            ApplyTableRowSettingsToStyle(tableInterpreter, currentTableArea);
            ApplyTableSettingsToStyle(tableInterpreter, currentTableArea);
        }

        public RichTextStyleBase Style
        {
            get { return _style; }
        }
    }
}
