/*
 * Exposes the font of an active cell editor as a workbook font, and keeps the formula bar and the
 * in-cell editor in sync while a cell is being edited. EditModeWorkbookFont reads lazily: its
 * getters return cached fields that Update refreshes once the font has been marked dirty. Its
 * setters do not touch those fields; they write into the active editor, either through the editor
 * selection's WPF property or per formatted run through ChangeEditorDocument. TextAnalyzer splits
 * a string into prefix, selection and suffix around a caret or selection. OnEditorTextChanged uses
 * those splits to copy only the changed span of the formula bar into the in-cell editor, with
 * re-entrance flags set around the copy.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
	#region XamSpreadsheet class

	/// <summary>
	/// A spreadsheet control similar to a Microsoft Excel worksheet.
	/// </summary>
	public partial class XamSpreadsheet : Control, ICommandTarget
	{
		#region Private/Internal Helper Classes

		#region SheetEditHelper Class

		internal partial class SheetEditHelper
		{
			#region Type Helpers

			#region EditModeWorkbookFont Class

			private partial class EditModeWorkbookFont : PropertyChangeNotifierExtended, IWorkbookFont
			{
				#region Private Members

				/// <summary>
				/// Cached values returned by the getters. They are refreshed through the Update
				/// call in GetUpdatedFieldValue, so setters writing to the editor show up here only
				/// after the next dirty-and-refresh cycle.
				/// </summary>
				private ExcelDefaultableBoolean _bold;
				private WorkbookColorInfo _colorInfo;
				/// <summary>
				/// Starts true, so the first read of any property runs Update before returning a
				/// field.
				/// </summary>
				private bool _isDirty = true;
				private int _height;
				private ExcelDefaultableBoolean _italic;
				private string _name;
				private ExcelDefaultableBoolean _strikeout;
				private FontSuperscriptSubscriptStyle _superscriptSubscriptStyle;
				private FontUnderlineStyle _underlineStyle;
				private readonly TextDecorationCollection EmptyDecorations;
				/// <summary>
				/// Turns a WorkbookColorInfo into a brush for the current workbook; the
				/// BrushFactory setter falls back to this same default, so it is never null.
				/// </summary>
				private IWorkbookBrushFactory _brushFactory = WorkbookBrushFactory.ColorInfoSolidColorBrush;
				private SheetEditHelper _editHelper;

				#endregion // Private Members

				#region Constructor

				internal EditModeWorkbookFont(SheetEditHelper editHelper)
				{
					CoreUtilities.ValidateNotNull(editHelper);

					_editHelper = editHelper;
					this.EmptyDecorations = new TextDecorationCollection();
					this.EmptyDecorations.Freeze();
				}

				#endregion // Constructor
			
				#region Properties

				#region Public Properties

				#region Bold

				/// <summary>
				/// The setter applies the weight to the editor's current selection and leaves _bold
				/// alone; a read returns the new state only after Dirty and the following Update.
				/// </summary>
				public ExcelDefaultableBoolean Bold
				{
					get { return this.GetUpdatedFieldValue(ref _bold); }
					// Only True gives bold; False and Default both map to normal weight.
					set { this.SetSimpleProperty(Inline.FontWeightProperty, this.GetFontWeight(value)); }
				}

				#endregion // Bold

				#region ColorInfo

				public WorkbookColorInfo ColorInfo
				{
					get { return this.GetUpdatedFieldValue(ref _colorInfo); }
					set { this.SetSimpleProperty(Inline.ForegroundProperty, this.GetBrush(value)); }
				}

				#endregion // ColorInfo

				#region Height

				public int Height
				{
					get { return this.GetUpdatedFieldValue(ref _height); }
					set 
					{
						// Twips from the workbook font are turned into the logical pixel units the
						// editor runs use.
						double pixelHeight = SpreadsheetUtilities.ConvertTwipsToLogicalPixels(value);

						this.SetComplexProperty(igRun =>
						{ 
							var superSubscript = igRun.TextSettings.SuperSubScript;
							bool useSuperSubScript =
								superSubscript == FontSuperscriptSubscriptStyle.Superscript ||
								superSubscript == FontSuperscriptSubscriptStyle.Subscript;

							// Each run is checked on its own: superscript or subscript runs get
							// 66% of the height, so 20 px becomes 13.2 px, while other runs get
							// the full height.
							if (useSuperSubScript)
								igRun.TextSettings.Height = pixelHeight * .66;
							else
								igRun.TextSettings.Height = pixelHeight;
						});
					}
				}

				#endregion // Height

				#region Italic

				public ExcelDefaultableBoolean Italic
				{
					get { return this.GetUpdatedFieldValue(ref _italic); }
					set { this.SetSimpleProperty(Inline.FontStyleProperty, this.GetFontStyle(value)); }
				}

				#endregion // Italic

				#region Name

				public string Name
				{
					get { return this.GetUpdatedFieldValue(ref _name); }
					set { this.SetSimpleProperty(Inline.FontFamilyProperty, this.GetFontFamily(value)); }
				}

				#endregion // Name

				#region Strikeout

				public ExcelDefaultableBoolean Strikeout
				{
					get { return this.GetUpdatedFieldValue(ref _strikeout); }
					set 
					{
						// Only True turns strikethrough on; False and Default both clear it.
						this.SetComplexProperty(igRun => igRun.TextSettings.StrikeThrough = (value == ExcelDefaultableBoolean.True) ? true : false);
					}
				}

				#endregion // Strikeout

				#region SuperscriptSubscriptStyle

				public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
				{
					get { return this.GetUpdatedFieldValue(ref _superscriptSubscriptStyle); }
					set 
					{
						// Default is stored as None, so runs never carry Default for this setting.
						if (value == FontSuperscriptSubscriptStyle.Default)
							value = FontSuperscriptSubscriptStyle.None;

						this.SetComplexProperty(igRun => igRun.TextSettings.SuperSubScript = value);
					}
				}

				#endregion // SuperscriptSubscriptStyle

				#region UnderlineStyle

				public FontUnderlineStyle UnderlineStyle
				{
					get { return this.GetUpdatedFieldValue(ref _underlineStyle); }
					set 
					{
						if (value == FontUnderlineStyle.Default)
							value = FontUnderlineStyle.None;

						this.SetComplexProperty(igRun => igRun.TextSettings.UnderlineStyle = value);
					}
				}

				#endregion // UnderlineStyle

				#region BrushFactory

				internal IWorkbookBrushFactory BrushFactory
				{
					get { return _brushFactory; }
					set { _brushFactory = value ?? WorkbookBrushFactory.ColorInfoSolidColorBrush; }
				}

				#endregion // BrushFactory

				#endregion // Public Properties

				#endregion // Properties

				#region Methods

				#region Public Methods

				/// <summary>
				/// Copies all of the source font's attributes onto every run that
				/// ChangeEditorDocument visits, in a single pass; it does nothing outside edit
				/// mode.
				/// </summary>
				public void SetFontFormatting(IWorkbookFont source)
				{
					SpreadsheetCellEditorBase editor;
					if (!_editHelper.TryGetEditor(out editor))
						return;

					_editHelper.ChangeEditorDocument(editor, igRun =>
						{
						   // A null source name falls back to the default workbook font name
						   // inside GetFontFamily.
						   igRun.TextSettings.Font = this.GetFontFamily(source.Name);
						   // The color goes through the brush factory and back to a color info, so
						   // the run stores the color the factory resolves for this workbook.
						   igRun.TextSettings.Foreground = SpreadsheetUtilities.ToColorInfo(this.GetBrush(source.ColorInfo));
						   double height = SpreadsheetUtilities.ConvertTwipsToLogicalPixels(source.Height);
						   // This reads the run's current super/subscript style, so it must run
						   // before SuperSubScript is overwritten a few lines below.
						   igRun.TextSettings.Height = SheetEditHelper.AdjustFontHeight(height, igRun.TextSettings.SuperSubScript, source.SuperscriptSubscriptStyle);
						   igRun.TextSettings.StrikeThrough = source.Strikeout.ToBoolean();
						   igRun.TextSettings.Italic = (source.Italic == ExcelDefaultableBoolean.True) ? true : false;
						   igRun.TextSettings.SuperSubScript = source.SuperscriptSubscriptStyle;
						   igRun.TextSettings.UnderlineStyle = source.UnderlineStyle;
						   igRun.TextSettings.Bold = (source.Bold == ExcelDefaultableBoolean.True) ? true : false;
						});
				}

				#endregion // Public Methods

				#region Internal Methods

				/// <summary>
				/// Acts only on the clean-to-dirty change; repeat calls while already dirty do
				/// nothing and send no notification.
				/// </summary>
				internal void Dirty(bool sendChangeNotification = true)
				{
					if (_isDirty == false)
					{
						_isDirty = true;

						if (sendChangeNotification)
							this.SendChangeNotification();
					}
				}

				internal void SendChangeNotification()
				{
					// An empty property name is the INotifyPropertyChanged convention for "every
					// property may have changed".
					this.OnPropertyChanged(string.Empty);
				}

				#endregion // Internal Methods

				#region Private Methods

				private Brush GetBrush(WorkbookColorInfo colorInfo)
				{
					return _brushFactory.CreateBrush(this._editHelper._control.Workbook, colorInfo);
				}

				/// <summary>
				/// The flag is cleared before Update runs, so any property read made during Update
				/// returns the field directly instead of calling Update again. The field is passed
				/// by ref so its value is read after Update has filled it.
				/// </summary>
				private T GetUpdatedFieldValue<T>(ref T member)
				{
					if (_isDirty)
					{
						_isDirty = false;
						this.Update();
					}

					return member;
				}

				private FontFamily GetFontFamily(string name)
				{
					return SpreadsheetUtilities.GetFontFamily(name ?? (string)WorksheetCellFormatData.GetDefaultValue(CellFormatValue.FontName));
				}

				private FontStyle GetFontStyle(ExcelDefaultableBoolean italic)
				{
					return (italic == ExcelDefaultableBoolean.True) ? FontStyles.Italic : FontStyles.Normal;
				}

				private FontWeight GetFontWeight(ExcelDefaultableBoolean bold)
				{
					return (bold == ExcelDefaultableBoolean.True) ? FontWeights.Bold : FontWeights.Normal;
				}

				/// <summary>
				/// TextRange.GetPropertyValue returns UnsetValue when the range holds mixed values;
				/// in that case the fallback is returned.
				/// </summary>
				private T GetPropertyValue<T>(TextRange range, DependencyProperty property, T fallback)
				{
					object value = range.GetPropertyValue(property);
					return (value != DependencyProperty.UnsetValue) ? (T)value : fallback;
				}

				/// <summary>
				/// Inverse of the Height setter's scaling: a 13.2 px superscript run maps back to
				/// 20 px before it is converted to twips.
				/// </summary>
				private int GetTwipsFontHeight(double pixelHeight, FontSuperscriptSubscriptStyle style)
				{
					if ((style == FontSuperscriptSubscriptStyle.Subscript) ||
						(style == FontSuperscriptSubscriptStyle.Superscript))
					{
						pixelHeight = pixelHeight / .66;
					}

					return SpreadsheetUtilities.ConvertLogicalPixelsToTwips(pixelHeight);
				}

				/// <summary>
				/// Restores every cached field to the workbook defaults and notifies listeners that
				/// all properties changed.
				/// </summary>
				private void Reset()
				{
					_bold = ExcelDefaultableBoolean.False;
					_colorInfo = WorkbookColorInfo.Automatic;
					_height = (int)WorksheetCellFormatData.GetDefaultValue(CellFormatValue.FontHeight);
					_italic = ExcelDefaultableBoolean.False;
					_name = (string)WorksheetCellFormatData.GetDefaultValue(CellFormatValue.FontName);
					_strikeout = ExcelDefaultableBoolean.False;
					_superscriptSubscriptStyle = FontSuperscriptSubscriptStyle.None;
					_underlineStyle = FontUnderlineStyle.None;

					this.OnPropertyChanged(string.Empty);
				}

				/// <summary>
				/// Used for attributes that must be set per formatted run rather than through a
				/// selection property. It silently does nothing outside edit mode.
				/// </summary>
				private void SetComplexProperty(Action<IGFormattedTextRun> action)
				{
					SpreadsheetCellEditorBase editor;
					if (!_editHelper.TryGetEditor(out editor))
						return;

					_editHelper.ChangeEditorDocument(editor, action);
				}

				/// <summary>
				/// Records which property changed. The first change sets propertyName; a second
				/// change within the same batch turns it into the empty string, meaning "several
				/// properties". For example, changing Bold then Italic yields "". An unchanged
				/// value leaves both the member and the name as they were.
				/// </summary>
				private void SetMemberImpl<T>(ref T member, T newValue, string propertyName, ref string propertyForChangeNotification)
				{
					if (EqualityComparer<T>.Default.Equals(member, newValue) == false)
					{
						member = newValue;

						if (propertyForChangeNotification == null)
							propertyForChangeNotification = propertyName;
						else
							propertyForChangeNotification = string.Empty;
					}
				}

				/// <summary>
				/// Applies a single WPF text property to the editor's selection; it does nothing
				/// outside edit mode.
				/// </summary>
				private void SetSimpleProperty(DependencyProperty property, object value)
				{
					SpreadsheetCellEditorBase editor;
					if (!_editHelper.TryGetEditor(out editor))
						return;

					editor.Selection.ApplyPropertyValue(property, value);
				}

				#endregion // Private Methods

				#endregion // Methods
			}

			#endregion // EditModeWorkbookFont Class
			
			#region TextAnalyzer Class

			/// <summary>
			/// Splits text into prefix, selected span and suffix. The substrings are computed on
			/// first access and cached, with null meaning "not computed yet".
			/// </summary>
			private class TextAnalyzer
			{
				#region Private Members

				private string _text;

				private int _prefixLength;
				private int _selectionLength;
				private int _suffixLength;

				private string _prefixText;
				private string _suffixText;
				private string _selectedText;

				#endregion // Private Members

				#region Constructors

				internal TextAnalyzer(string text, int selectionStart, int selectionLength)
				{
					_text = text;

					_prefixLength = selectionStart;
					// The suffix is whatever follows the selection, clamped at zero. For "abcde"
					// with start 1 and length 2, this gives prefix 1, selection 2 and suffix 2.
					_suffixLength = Math.Max(0, this.TextLength - (selectionStart + selectionLength));
					_selectionLength = selectionLength;
				}

				#endregion // Constructors

				#region Methods

				/// <summary>
				/// Keeps the given prefix and suffix lengths when both fit in the text, making the
				/// selection the span between them. For "abXYZcd" with prefix 2 and suffix 2, the
				/// selection is "XYZ". If prefix plus suffix exceeds the text length, the fallback
				/// lengths are used instead.
				/// </summary>
				internal static TextAnalyzer FromPrefixAndSuffixLength(string text, int prefixLength, int suffixLength, int fallbackPrefixLength, int fallbackSuffixLength)
				{
					int textLength = text.Length;
					bool textContainsPrefixAndSuffix = prefixLength + suffixLength <= textLength;

					if (textContainsPrefixAndSuffix)
						return new TextAnalyzer(text, prefixLength, textLength - suffixLength - prefixLength);

					return new TextAnalyzer(text, fallbackPrefixLength, textLength - fallbackSuffixLength - fallbackPrefixLength);
				} 

				#endregion // Methods

				#region Properties

				#region Internal Properties

				#region PrefixLength

				internal int PrefixLength
				{
					get { return _prefixLength; }
				}

				#endregion // PrefixLength

				#region PrefixText

				internal string PrefixText
				{
					get
					{
						if (_prefixText == null)
						{
							// A zero length or a prefix longer than the text yields an empty
							// string instead of throwing from Substring.
							if (string.IsNullOrEmpty(_text))
								_prefixText = string.Empty;
							else if (this.PrefixLength == 0 || this.PrefixLength > this.TextLength)
								_prefixText = string.Empty;
							else
								_prefixText = _text.Substring(0, this.PrefixLength);
						}

						return _prefixText;
					}
				}

				#endregion // PrefixText

				#region SelectedText

				internal string SelectedText
				{
					get 
					{
						if (_selectedText == null)
						{
							// Empty when nothing is selected or when the selection would run past
							// the end of the text.
							if (string.IsNullOrEmpty(_text))
								_selectedText = string.Empty;
							else if (this.SelectionLength == 0 || this.PrefixLength + this.SelectionLength > this.TextLength)
								_selectedText = string.Empty;
							else
								_selectedText = _text.Substring(this.PrefixLength, this.SelectionLength);
						}

						return _selectedText;
					}
				}

				#endregion // SelectedText

				#region SelectionLength

				internal int SelectionLength
				{
					get { return _selectionLength; }
				}

				#endregion // SelectionLength

				#region SelectionOffset

				internal int SelectionOffset
				{
					get { return this.PrefixLength; }
				}

				#endregion // SelectionOffset

				#region SuffixLength

				internal int SuffixLength
				{
					get { return _suffixLength; }
				}

				#endregion // SuffixLength

				#region SuffixOffset

				internal int SuffixOffset
				{
					// Index where the suffix starts: for "abcde" with a suffix length of 2, this
					// is 3.
					get { return Math.Max(-1, this.TextLength - this.SuffixLength); }
				}

				#endregion // SuffixOffset

				#region SuffixText

				internal string SuffixText
				{
					get
					{
						if (_suffixText == null)
						{
							// Empty when there is no suffix or the suffix length exceeds the text;
							// otherwise it takes the last SuffixLength characters.
							if (string.IsNullOrEmpty(_text))
								_suffixText = string.Empty;
							else if (this.SuffixLength == 0 || this.SuffixLength > this.TextLength)
								_suffixText = string.Empty;
							else
								_suffixText = _text.Substring(this.TextLength - this.SuffixLength, this.SuffixLength);
						}

						return _suffixText;
					}
				}

				#endregion // SuffixText

				#region TextLength

				internal int TextLength
				{
					get { return _text.Length; }
				}

				#endregion // TextLength

				#endregion // Internal Properties
			 
				#region Public Methods

				#region ToString

				/// <summary>
				/// Produces a debugging form: "abcde" split 1/2/2 gives 'abcde' (a,bc,de).
				/// </summary>
				public override string ToString()
				{
					StringBuilder builder = new StringBuilder();
					builder.Append("'");
					builder.Append(_text);
					builder.Append("' (");
					builder.Append(this.PrefixText);
					builder.Append(",");
					builder.Append(this.SelectedText);
					builder.Append(",");
					builder.Append(this.SuffixText);
					builder.Append(")");

					return builder.ToString();
				} 

				#endregion // ToString 

				#endregion // Public Methods

				#endregion // Properties
			}

			#endregion // TextAnalyzer Class

			#endregion // Type Helpers

			#region Private Members

			/// <summary>
			/// Built once and shared by every SheetEditHelper instance.
			/// </summary>
			private static Dictionary<SpreadsheetCommandType, RoutedCommand> _editCommandMap = CreateEditCommandMap();

			#endregion // Private Members

			#region Methods

			/// <summary>
			/// Changes from the in-cell editor only queue formula bar verification. Changes from
			/// the formula bar are copied into the in-cell editor here and now, by diffing against
			/// the text and selection recorded from the previous change.
			/// </summary>
			void OnEditorTextChanged(object sender, TextChangedEventArgs e)
			{
				SpreadsheetCellEditorBase changedEditor = e.OriginalSource as SpreadsheetCellEditorBase;

				// The original source is the editor which is changed.
				//
				if (_editorHost != null && _editorHost.IsInEditMode)
				{
					// If the in-cell editor changed...
					//
					if (changedEditor.EditorType == SpreadsheetCellEditorType.InSheetCellEditor)
					{
						// We are changing it so we don't care about it
						//
						if (!_isUpdatingSheetCellEditor)
						{
							// Don't do any work in this event handler, just queue it
							_control.QueueInvalidation(InternalFlags.NeedsFormulaBarValueVerification);
						}
					}
					else
					{
						// If the formula bar editor changed but the change did not come from us updating it
						// based a change on the sheet editor, sync up the values in the sheet editor and
						// the values in the formula bar editor.
						if (_inplaceEditor != null)
						{
							// If we reached this method because we changed the font(s) of the formula bar...
							//
							if (_isUpdatingFormulaTextBox)
							{
								// Returning here also skips the font refresh check at the end of
								// the method.
								return;
							}

							// The previous flag value is saved and restored in finally, so an
							// outer caller's state survives and an exception cannot leave the flag
							// set. While it is true, the in-cell editor's own change events skip
							// queuing verification.
							bool isUpdatingSheetCellEditor = _isUpdatingSheetCellEditor;

							try
							{
								_isUpdatingSheetCellEditor = true;

								FlowDocument sheetEditorDocument = _inplaceEditor.Document;
								FlowDocument formulaBarDocument = _formulaBarEditor.Document;

								string formulaText = this.GetTextFromRange(new TextRange(formulaBarDocument.ContentStart, formulaBarDocument.ContentEnd));
								// oldAnalyzer splits the previous text at the previous selection.
								// oldFormulaAnalyzer splits the new text at that same old
								// selection. newFormulaAnalyzer splits the new text at the current
								// selection. Comparing them locates the edit.
								TextAnalyzer oldAnalyzer = new TextAnalyzer(_lastFormulaText, _lastSelectionStart, _lastSelectionLength);
								int tempFormulaSelectionStart = 0;
								int tempFormulaSelectionLength = 0;
								GetRtbSelectionOffsets(_formulaBarEditor, ref tempFormulaSelectionStart, ref tempFormulaSelectionLength);
								TextAnalyzer newFormulaAnalyzer = new TextAnalyzer(formulaText, tempFormulaSelectionStart, tempFormulaSelectionLength);
								TextAnalyzer oldFormulaAnalyzer = new TextAnalyzer(formulaText, _lastSelectionStart, _lastSelectionLength);

								// Text before the caret changed. For example, "abc" with the caret
								// at 2 and Backspace gives "ac" with the caret at 1. The prefix at
								// the old caret is "ac" rather than "ab", so the sheet's "ab" is
								// replaced by the formula bar's "a".
								if (oldAnalyzer.SelectionLength == 0 && oldAnalyzer.PrefixText != oldFormulaAnalyzer.PrefixText)
								{
									// We prepended text.
									//
									TextRange rangeOfSourceText = this.GetTextRange(formulaBarDocument, 0, newFormulaAnalyzer.PrefixText.Length);
									TextRange rangeOfTargetText = this.GetTextRange(sheetEditorDocument, 0, oldAnalyzer.PrefixText.Length);
									this.UpdateInPlaceEditorTextAndFormatting(rangeOfSourceText, rangeOfTargetText);
								}
								else if (oldAnalyzer.SelectionLength == 0 && oldAnalyzer.SuffixText != newFormulaAnalyzer.SuffixText)
								{
									// We appended text.
									//
									TextRange rangeOfSourceText = this.GetTextRange(formulaBarDocument, newFormulaAnalyzer.SuffixOffset, newFormulaAnalyzer.SuffixLength);
									// Text after the caret changed. For example, "abc" with the
									// caret at 1 and Delete gives "ac". The suffix "c" no longer
									// matches "bc", so the sheet's range from offset 1, length 2
									// becomes "c".
									TextRange rangeOfTargetText = this.GetTextRange(sheetEditorDocument, oldAnalyzer.SuffixOffset, oldAnalyzer.SuffixLength);
									this.UpdateInPlaceEditorTextAndFormatting(rangeOfSourceText, rangeOfTargetText);
								}
								else
								{
									// Typing at the caret. For example, "abc" with the caret at 0
									// and typing "x" gives "xabc". The old prefix 0 and suffix 3
									// fit, so the source span is "x", and it is inserted at the
									// sheet's empty selection at offset 0.
									TextAnalyzer sourceTextAnalyzer = TextAnalyzer.FromPrefixAndSuffixLength(
										formulaText,
										oldAnalyzer.PrefixLength,
										oldAnalyzer.SuffixLength,
										newFormulaAnalyzer.PrefixLength,
										newFormulaAnalyzer.SuffixLength);

									TextRange rangeOfSourceText = this.GetTextRange(formulaBarDocument, sourceTextAnalyzer.SelectionOffset, sourceTextAnalyzer.SelectionLength);
									TextRange rangeOfTargetText = this.GetTextRange(sheetEditorDocument, oldAnalyzer.SelectionOffset, oldAnalyzer.SelectionLength);
									
									// Just replace the middle text.
									// 
									this.UpdateInPlaceEditorTextAndFormatting(rangeOfSourceText, rangeOfTargetText);
								}

								// Recorded so the next change is diffed against the text the sheet
								// editor now mirrors.
								_lastFormulaText = this.GetTextFromRange(new TextRange(formulaBarDocument.ContentStart, formulaBarDocument.ContentEnd));
							}
							finally
							{
								_isUpdatingSheetCellEditor = isUpdatingSheetCellEditor;
							}
						}
					}
				}

				// Regardless of which editor was changed, see if we need to update the current font.
				//
				if (sender == _inplaceEditor)
				{
					this.UpdateEditModeFont();
				}
			}

			/// <summary>
			/// Replaces the target range's text with the plain text of the source range; the
			/// source's formatting is not copied. It then reapplies five font properties taken from
			/// the editor's selection as it was before the call, wherever the target range held a
			/// different value, so the new text takes the formatting at the caret.
			/// </summary>
			private void UpdateInPlaceEditorTextAndFormatting(TextRange rangeOfSourceText, TextRange rangeOfTargetText)
			{
				// Get original attributes
				object originalFontWeightValue = _inplaceEditor.Selection.GetPropertyValue(TextElement.FontWeightProperty);
				object fontWeightValue = rangeOfTargetText.GetPropertyValue(TextElement.FontWeightProperty);
				object originalFontStyleValue = _inplaceEditor.Selection.GetPropertyValue(TextElement.FontStyleProperty);
				object fontStyleValue = rangeOfTargetText.GetPropertyValue(TextElement.FontStyleProperty);
				object originalFontSizeValue = _inplaceEditor.Selection.GetPropertyValue(TextElement.FontSizeProperty);
				object fontSizeValue = rangeOfTargetText.GetPropertyValue(TextElement.FontSizeProperty);
				object originalFontStretchValue = _inplaceEditor.Selection.GetPropertyValue(TextElement.FontStretchProperty);
				object fontStretchValue = rangeOfTargetText.GetPropertyValue(TextElement.FontStretchProperty);
				object originalFontFamilyValue = _inplaceEditor.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
				object fontFamilyValue = rangeOfTargetText.GetPropertyValue(TextElement.FontFamilyProperty);

				// The change block groups the replacement and the property edits into one change
				// on the editor.
				using (this._inplaceEditor.DeclareChangeBlock())
				{
					// Selecting moves the selection, which is why the selection's original values
					// had to be read first.
					_inplaceEditor.Selection.Select(rangeOfTargetText.Start, rangeOfTargetText.End);
					_inplaceEditor.Selection.Text = rangeOfSourceText.Text;

					if (originalFontWeightValue != fontWeightValue)
						_inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontWeightProperty, originalFontWeightValue);

					if (originalFontStyleValue != fontStyleValue)
						_inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontStyleProperty, originalFontStyleValue);

					if (originalFontSizeValue != fontSizeValue)
						_inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, originalFontSizeValue);

					if (originalFontStretchValue != fontStretchValue)
						_inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontStretchProperty, originalFontStretchValue);

					if (originalFontFamilyValue != fontFamilyValue)
						_inplaceEditor.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, originalFontFamilyValue);
				}
			}

			/// <summary>
			/// The first run visited decides the new style, and that same value is applied to every
			/// later run through the captured variable. For example, a first run in superscript
			/// with the superscript command sets None on all runs; a first run in None with the
			/// subscript command sets Subscript on all runs.
			/// </summary>
			private void ToggleSuperSubscript(bool isSuperscript, SpreadsheetCellEditorBase editor)
			{
				FontSuperscriptSubscriptStyle? superSubScript = null;

				this.ChangeEditorDocument(editor, igRun =>
				{
					if (!superSubScript.HasValue)
					{
						FontSuperscriptSubscriptStyle current = igRun.TextSettings.SuperSubScript ?? FontSuperscriptSubscriptStyle.None;

						superSubScript =
							current == FontSuperscriptSubscriptStyle.None || current == FontSuperscriptSubscriptStyle.Default
								? (isSuperscript ? FontSuperscriptSubscriptStyle.Superscript : FontSuperscriptSubscriptStyle.Subscript)
								: FontSuperscriptSubscriptStyle.None;
					}

					igRun.TextSettings.SuperSubScript = superSubScript;
				});
			}

			private void ToggleTextDecorations(SpreadsheetCommandType command, SpreadsheetCellEditorBase editor)
			{
				// UnsetValue here means the selection holds mixed decorations, so the runs are
				// changed one by one instead of through a single selection property.
				object current = editor.Selection.GetPropertyValue(Paragraph.TextDecorationsProperty);

				if (current == DependencyProperty.UnsetValue)
				{
					// The new value is determined from the first run and then applied to all runs.
					if (command == SpreadsheetCommandType.ToggleStrikeThrough)
					{
						bool? strikeThrough = null;

						this.ChangeEditorDocument(editor, run =>
						{
							if (!strikeThrough.HasValue)
							{
								strikeThrough = !(run.TextSettings.StrikeThrough ?? false);
							}

							run.TextSettings.StrikeThrough = strikeThrough;
						});
					}
					else
					{
						FontUnderlineStyle? underlineStyle = null;

						this.ChangeEditorDocument(editor, igRun =>
						{
							if (underlineStyle == null)
							{
								underlineStyle = igRun.TextSettings.UnderlineStyle ?? FontUnderlineStyle.None;

								switch (command)
								{
									case SpreadsheetCommandType.ToggleDoubleUnderline:
										// Both the single and the double toggle take into account
										// whether the active cell should use account-style
										// underlines.
										underlineStyle = underlineStyle.Value.ToggleDouble(_control.ShouldUseAccountUnderlineForActiveCell());
										break;

									default:
										underlineStyle = underlineStyle.Value.ToggleSingle(_control.ShouldUseAccountUnderlineForActiveCell());
										break;
								}
							}

							igRun.TextSettings.UnderlineStyle = underlineStyle;
						});
					}

					return;
				}

				// A null value is treated as having no decorations.
				TextDecorationCollection textDecorations = current == null ? new TextDecorationCollection() : (TextDecorationCollection)current;

				// Extract the flags so we can toggle the command identified.
				//
				bool? isStrikethroughEnabled;
				FontUnderlineStyle? underlineType;
				SpreadsheetUtilities.GetTextDecorationInfo(textDecorations, out isStrikethroughEnabled, out underlineType);

				// Only the decoration named by the command flips; the other keeps its extracted
				// value.
				switch (command)
				{
					case SpreadsheetCommandType.ToggleStrikeThrough:
						isStrikethroughEnabled = !(isStrikethroughEnabled ?? false);
						break;

					case SpreadsheetCommandType.ToggleDoubleUnderline:
						underlineType = (underlineType ?? FontUnderlineStyle.None).ToggleDouble(_control.ShouldUseAccountUnderlineForActiveCell());
						break;

					case SpreadsheetCommandType.ToggleUnderline:
						
						underlineType = (underlineType ?? FontUnderlineStyle.None).ToggleSingle(_control.ShouldUseAccountUnderlineForActiveCell());
						break;
				}

				// Create an underline type that will return a decoration we can use to set the
				// flags.
				//
				textDecorations = WpfTextUtilities.CreateEditTextDecorations(isStrikethroughEnabled.Value, underlineType.Value);

				// ...and now set the property.
				//
				editor.Selection.ApplyPropertyValue(Paragraph.TextDecorationsProperty, textDecorations);
			}

			/// <summary>
			/// Returns false when not in edit mode or when the host has no editor; every setter and
			/// formatting helper treats false as "do nothing".
			/// </summary>
			private bool TryGetEditor(out SpreadsheetCellEditorBase editor)
			{
				// If we're not in edit mode, we're done.
				//
				if (_editorHost == null || !_editorHost.IsInEditMode)
				{	
					editor = null;
					return false;
				}

				// Ok we're in edit mode so return the Editor
				//
				editor = _editorHost.Editor;

				// If the editor instance is null, there was nothing done.
				//
				return editor != null;
			}

			/// <summary>
			/// Skipped while the control is initializing the cell editor. Otherwise the font is
			/// marked dirty without an immediate notification, and a format-change notification is
			/// queued on the control instead.
			/// </summary>
			private void UpdateEditModeFont()
			{
				if (_editModeFont != null && _control.GetFlag(InternalFlags.IsInitializingCellEditor) == false)
				{
					_editModeFont.Dirty(false);
					_control.QueueInvalidation(InternalFlags.NeedsFormatChangeNotification);
				}
			}
			#endregion // Methods
		}

		#endregion // SheetEditHelper Class

		#endregion // Private/Internal Helper Classes
	}

	#endregion // XamSpreadsheet class
}
