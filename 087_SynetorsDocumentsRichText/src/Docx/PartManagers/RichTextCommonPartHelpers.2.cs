/*
 * Reads single WordprprocessingML formatting elements and applies each to the settings object of
 * the matching type on the part manager's context stack. A typical loader looks up its target
 * settings, returns when none is present, calls the matching WordProcessingMLMain reader for the
 * element's attributes, converts them through DocXUtilities or the shared ParseBorderValues,
 * ParseColorInfoValues and CreateIndentation helpers, and assigns the result. The bottom and end
 * loaders serve two element forms: a border-settings object on the stack selects border parsing,
 * and otherwise a TableCellMargins object selects width parsing. Inside a table cell, a border
 * that reports isViewSet also sets the matching side in the cell's BorderResolutionFlags.
 */
using System.Windows;
using System.Collections.Generic;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.RichText.ListUtilities;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Core.Packaging;
using Synetors.Documents.RichText.Charting.Serialization;
using Synetors.Documents.RichText.ListUtilities.Utilities;
using Synetors.Documents.OfficeOpenXml.DrawingML;
using Synetors.Documents.RichText.Serialization.Fields;
using Synetors.Documents.RichText.Shapes;
using Synetors.Documents.RichText.Serialization.OML;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal static partial class RichTextCommonPartHelpers
	{
		/// <summary>
		/// Converts a table width value and its type into an Extent. Only the dxa type gives a
		/// result, and the number is taken as twips. For example, 720 with dxa becomes Extent(720,
		/// Twips), while any other type, or a value with no number, gives null.
		/// </summary>
		public static Extent? ParseTableExtentValuesAsExtent(ST_MeasurementOrPercent w, ST_TblWidth type)
		{
			bool measureValueIsDefault;
			var valInTwips = w.GetDoubleValue(out measureValueIsDefault);
			if (!valInTwips.HasValue)
				return null;

			switch (type)
			{
				case ST_TblWidth.dxa:
					return new Extent(valInTwips.Value, ExtentUnitType.Twips);

				default:
					return null;
			}
		}

		/// <summary>
		/// The direct cast throws InvalidCastException if the part manager's DocumentManager is not
		/// a RichTextWordDocumentManager.
		/// </summary>
		private static RichTextWordDocumentManager GetWordDocumentManager(this XmlPartManagerBase partManager)
		{
			return (RichTextWordDocumentManager)partManager.DocumentManager;
		}

		private static void LoadAdjustRightIndElement(XmlPartManagerBase partManager)
		{
			// The element is read only when a ParagraphSettings is on the context stack; without
			// one, the method returns before touching the reader.
			var settingsBase = partManager.ContextStack.Get<ParagraphSettings>();
			if (settingsBase == null)
				return;

			bool val;
			WordProcessingMLMain.ReadAdjustRightIndElement(partManager, out val);
			settingsBase.AdjustRightIndent = val;
		}

		private static void LoadBdrElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			// The reader takes these by ref, so C# requires each one to be initialized before the
			// call.
			ST_Border val = default(ST_Border);
			ST_HexColor? val2 = null;
			ST_ThemeColor? val3 = null;
			ST_UcharHexNumber? val4 = null;
			ST_UcharHexNumber? val5 = null;
			ST_EighthPointMeasure? val6 = null;
			ST_PointMeasure? val7 = null;
			bool? val8 = null;
			bool? val9 = null;
			WordProcessingMLMain.ReadBdrElement(partManager, ref val, ref val2, ref val3, ref val4, ref val5, ref val6, ref val7, ref val8, ref val9);
			bool isViewSet;
			// A character-level border is parsed as a Top side outside cell context, so the
			// isViewSet result has no effect on any table cell here.
			settings.Border = RichTextCommonPartHelpers.ParseBorderValues(partManager, new RichTextCommonPartHelpers.BorderInfo(BorderSide.Top, false, TableCellBorderResolutionFlags.None), val, val2, val3, val4, val5, val6, val7, out isViewSet);
		}

		private static void LoadBCsElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadBCsElement(partManager, out val);
			settings.ComplexScriptBold = val;
		}

		private static void LoadBElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadBElement(partManager, out val);
			settings.Bold = val;
		}

		private static void LoadBetweenElement(XmlPartManagerBase partManager)
		{
			var info = partManager.ContextStack.Get<ParagraphBorderSettings>();
			if (info == null)
				return;

			ST_Border val = default(ST_Border);
			ST_HexColor? val2 = null;
			ST_ThemeColor? val3 = null;
			ST_UcharHexNumber? val4 = null;
			ST_UcharHexNumber? val5 = null;
			ST_EighthPointMeasure? val6 = null;
			ST_PointMeasure? val7 = null;
			bool? val8 = null;
			bool? val9 = null;
			WordProcessingMLMain.ReadBetweenElement(partManager, ref val, ref val2, ref val3, ref val4, ref val5, ref val6, ref val7, ref val8, ref val9);
			bool isViewSet;
			// The between-paragraphs border is stored as an InsideHorizontal side with no cell
			// context.
			info.Between = RichTextCommonPartHelpers.ParseBorderValues(partManager, new RichTextCommonPartHelpers.BorderInfo(BorderSide.InsideHorizontal, false, TableCellBorderResolutionFlags.None), val, val2, val3, val4, val5, val6, val7, out isViewSet);
		}

		private static void LoadBidiElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<ParagraphSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadBidiElement(partManager, out val);
			settings.RightToLeft = val;
		}

		private static void LoadBidiVisualElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<TableSettings>();
			if (settings == null)
				return;

			bool value;
			WordProcessingMLMain.ReadBidiVisualElement(partManager, out value);
			// Both outcomes assign a value, so an element that reads false explicitly sets
			// LeftToRight rather than leaving FlowDirection unchanged.
			settings.FlowDirection = value ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
		}

		private static void LoadBottomElement(XmlPartManagerBase partManager)
		{
			// A border-settings object on the stack means this bottom element describes a border;
			// without one, it is treated as a cell margin width.
			var settingsBase = partManager.ContextStack.Get<BorderSettingsBase>();
			if (settingsBase != null)
			{
				// Cell context is decided by whether the stack yields a TableCellNode. It controls
				// both the BorderInfo passed to the parser and the flag update below.
				var inCellMargins = partManager.ContextStack.Get<TableCellNode>() != null;

				ST_Border val = default(ST_Border);
				ST_HexColor? val2 = null;
				ST_ThemeColor? val3 = null;
				ST_UcharHexNumber? val4 = null;
				ST_UcharHexNumber? val5 = null;
				ST_EighthPointMeasure? val6 = null;
				ST_PointMeasure? val7 = null;
				bool? val8 = null;
				bool? val9 = null;
				WordProcessingMLMain.ReadBottomElement(partManager, ref val, ref val2, ref val3, ref val4, ref val5, ref val6, ref val7, ref val8, ref val9);
				bool isViewSet;
				settingsBase.Bottom = RichTextCommonPartHelpers.ParseBorderValues(partManager, new RichTextCommonPartHelpers.BorderInfo(BorderSide.Bottom, inCellMargins, TableCellBorderResolutionFlags.None), val, val2, val3, val4, val5, val6, val7, out isViewSet);
				// Only a border inside a cell whose parse reports isViewSet marks the cell; other
				// borders leave its flags unchanged.
				if (inCellMargins)
				{
					if (isViewSet)
					{
						// If no TableCellSettings is on the stack, the Bottom border is still
						// stored but no flag is recorded.
						TableCellSettings settings = partManager.ContextStack.Get<TableCellSettings>();
						if (settings == null)
							return;

						settings.BorderResolutionFlags |= TableCellBorderResolutionFlags.Bottom;
						return;
					}
				}
			}
			else
			{
				var cellMargins = partManager.ContextStack.Get<TableCellMargins>();
				if (cellMargins != null)
				{
					// The margin form of the element carries a width and a width type instead of
					// border attributes.
					ST_MeasurementOrPercent val = default(ST_MeasurementOrPercent);
					ST_TblWidth val2 = default(ST_TblWidth);
					WordProcessingMLMain.ReadBottomElement(partManager, ref val, ref val2);
					// A margin with any type other than dxa ends up null, because
					// ParseTableExtentValuesAsExtent accepts only dxa.
					cellMargins.Bottom = RichTextCommonPartHelpers.ParseTableExtentValuesAsExtent(val, val2);
				}
			}
		}

		private static void LoadCantSplitElement(XmlPartManagerBase partManager)
		{
			var settingsBase = partManager.ContextStack.Get<TableRowSettingsBase>();
			if (settingsBase == null)
				return;

			bool val;
			WordProcessingMLMain.ReadCantSplitElement(partManager, out val);
			// The element states a prohibition, so its value is inverted: true gives AllowSplit
			// false.
			settingsBase.AllowSplit = !val;
		}

		private static void LoadCapsElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadCapsElement(partManager, out val);
			settings.AllCaps = val;
		}

		private static void LoadColorElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			ST_HexColor? val;
			ST_ThemeColor? val2;
			ST_UcharHexNumber? val3;
			ST_UcharHexNumber? val4;
			WordProcessingMLMain.ReadColorElement(partManager, out val, out val2, out val3, out val4);
			// The four color attributes, including the theme color and its two byte modifiers, are
			// combined into one color value by ParseColorInfoValues.
			settings.Color = RichTextCommonPartHelpers.ParseColorInfoValues(partManager, val, val2, val3, val4);
		}

		private static void LoadContextualSpacingElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<ParagraphSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadContextualSpacingElement(partManager, out val);
			settings.ContextualSpacing = val;
		}

		private static void LoadCsElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadCsElement(partManager, out val);
			settings.UseComplexScriptFormatting = val;
		}

		private static void LoadDStrikeElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadDstrikeElement(partManager, out val);
			settings.DoubleStrikeThrough = val;
		}

		private static void LoadEmbossElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadEmbossElement(partManager, out val);
			settings.Emboss = val;
		}

		private static void LoadEmElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			ST_Em val = default(ST_Em);
			WordProcessingMLMain.ReadEmElement(partManager, ref val);
			// An emphasis mark value is mapped to the model's emphasis mark through DocXUtilities.
			settings.Emphasis = DocXUtilities.ToCharacterEmphasisMark(val);
		}

		private static void LoadEndElement(XmlPartManagerBase partManager)
		{
			// The parameterless form always verifies the element name. The overload below lets
			// callers turn that check off.
			RichTextCommonPartHelpers.LoadEndElement(partManager, true);
		}

		private static void LoadEndElement(XmlPartManagerBase partManager, bool verifyElementName)
		{
			// Unlike the bottom loader, this one looks for TableBorderSettingsBase, so only
			// table-level border settings receive an End side.
			var settingsBase = partManager.ContextStack.Get<TableBorderSettingsBase>();
			if (settingsBase != null)
			{
				var inCellMargins = partManager.ContextStack.Get<TableCellNode>() != null;

				ST_Border val = default(ST_Border);
				ST_HexColor? val2 = null;
				ST_ThemeColor? val3 = null;
				ST_UcharHexNumber? val4 = null;
				ST_UcharHexNumber? val5 = null;
				ST_EighthPointMeasure? val6 = null;
				ST_PointMeasure? val7 = null;
				bool? val8 = null;
				bool? val9 = null;
				// verifyElementName is passed through to the reader in both element forms.
				WordProcessingMLMain.ReadEndElement(partManager, ref val, ref val2, ref val3, ref val4, ref val5, ref val6, ref val7, ref val8, ref val9, verifyElementName);
				bool isViewSet;
				settingsBase.End = RichTextCommonPartHelpers.ParseBorderValues(partManager, new RichTextCommonPartHelpers.BorderInfo(BorderSide.End, inCellMargins, TableCellBorderResolutionFlags.None), val, val2, val3, val4, val5, val6, val7, out isViewSet);
				if (inCellMargins)
				{
					if (isViewSet)
					{
						TableCellSettings settings = partManager.ContextStack.Get<TableCellSettings>();
						if (settings == null)
							return;

						// Records that this cell's End border reported isViewSet. If no
						// TableCellSettings is on the stack, the End border is still stored.
						settings.BorderResolutionFlags |= TableCellBorderResolutionFlags.End;
					}
				}
			}
			else
			{
				var cellMargins = partManager.ContextStack.Get<TableCellMargins>();
				if (cellMargins != null)
				{
					ST_MeasurementOrPercent val = default(ST_MeasurementOrPercent);
					ST_TblWidth val2 = default(ST_TblWidth);
					WordProcessingMLMain.ReadEndElement(partManager, ref val, ref val2, verifyElementName);
					cellMargins.End = RichTextCommonPartHelpers.ParseTableExtentValuesAsExtent(val, val2);
				}
			}
		}

		private static void LoadFramePrElement(XmlPartManagerBase partManager)
		{
			ParagraphSettings settings = partManager.ContextStack.Get<ParagraphSettings>();
			if (settings == null)
				return;

			ST_DropCap? val;
			ST_DecimalNumber? val2;
			ST_TwipsMeasure? val3;
			ST_TwipsMeasure? val4;
			ST_TwipsMeasure? val5;
			ST_TwipsMeasure? val6;
			ST_Wrap? val7;
			ST_HAnchor? val8;
			ST_VAnchor? val9;
			ST_SignedTwipsMeasure? val10;
			ST_XAlign? val11;
			ST_SignedTwipsMeasure? val12;
			ST_YAlign? val13;
			ST_HeightRule? val14;
			bool? val15;
			WordProcessingMLMain.ReadFramePrElement(partManager, out val, out val2, out val3, out val4, out val5, out val6, out val7, out val8, out val9, out val10, out val11, out val12, out val13, out val14, out val15);
			// A new frame object is built and assigned on every read, so a frame set earlier on
			// the same paragraph settings is replaced.
			TextFrameSettings textFrame2 = new TextFrameSettings();
			textFrame2.AnchorLock = val15;
			textFrame2.DropCap = DocXUtilities.ToTextFrameDropCap(val);

			var sT_DecimalNumber9 = val2;
			// The drop-cap line count is cast from the decimal number type to int, and a missing
			// attribute stays null.
			int? val16= sT_DecimalNumber9.HasValue ? new int?((int)sT_DecimalNumber9.GetValueOrDefault()) : (int?)null;
			textFrame2.DropCapLines = val16;

			textFrame2.HorizontalAlignment = DocXUtilities.ToTextFrameHorizontalAlignment(val11);
			textFrame2.HorizontalAnchor = DocXUtilities.ToTextFrameAnchor(val8);
			textFrame2.HorizontalPadding = DocXUtilities.ToExtent(val6);
			textFrame2.VerticalAlignment = DocXUtilities.ToTextFrameVerticalAlignment(val13);
			textFrame2.VerticalAnchor = DocXUtilities.ToTextFrameAnchor(val9);
			textFrame2.VerticalPadding = DocXUtilities.ToExtent(val5);
			textFrame2.Width = DocXUtilities.ToExtent(val3);
			textFrame2.Wrap = DocXUtilities.ToTextFrameWrap(val7);
			textFrame2.X = DocXUtilities.ToExtent(val10);
			textFrame2.Y = DocXUtilities.ToExtent(val12);
			Extent? height = DocXUtilities.ToExtent(val4);
			ExtentRule? nullable = DocXUtilities.ToExtentRule(val14);
			// A frame height is created only when a height or a height rule is present. A missing
			// rule defaults to Auto, and Auto drops the height. For example, height 400 with no
			// rule gives TextFrameHeight(null, Auto), while 400 with a non-Auto rule keeps the
			// 400.
			if (height.HasValue || nullable.HasValue)
			{
				ExtentRule? extentRule = nullable;
				ExtentRule extentRule2 = extentRule.HasValue ? extentRule.GetValueOrDefault() : ExtentRule.Auto;
				if (extentRule2 == ExtentRule.Auto)
					height = null;
				textFrame2.Height = new TextFrameHeight(height, extentRule2);
			}
			// The frame is assigned even when every attribute was absent, leaving a
			// TextFrameSettings whose properties are all null.
			settings.Frame = textFrame2;
		}

		private static void LoadGridAfterElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<TableRowSettings>();
			if (settings == null)
				return;

			ST_DecimalNumber val = default(ST_DecimalNumber);
			WordProcessingMLMain.ReadGridAfterElement(partManager, ref val);
			// The element's count is stored as the number of empty grid cells after the row's last
			// cell.
			settings.TrailingEmptyCellCount = (int)val;
		}

		private static void LoadGridBeforeElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<TableRowSettings>();
			if (settings == null)
				return;

			ST_DecimalNumber val = default(ST_DecimalNumber);
			WordProcessingMLMain.ReadGridBeforeElement(partManager, ref val);
			// The element's count is stored as the number of empty grid cells before the row's
			// first cell.
			settings.LeadingEmptyCellCount = (int)val;
		}

		private static void LoadGridSpanElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<TableCellSettings>();
			if (settings == null)
				return;

			ST_DecimalNumber val = default(ST_DecimalNumber);
			WordProcessingMLMain.ReadGridSpanElement(partManager, ref val);
			// The number of grid columns the cell spans is cast straight to int.
			settings.ColumnSpan = (int)val;
		}

		private static void LoadHeaderElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<TableCellSettings>();
			if (settings == null)
				return;

			string val;
			WordProcessingMLMain.ReadHeaderElement(partManager, out val);
			string text = settings.AssociatedHeaderCellIds;
			// Header ids accumulate as a comma-separated list across repeated elements. For
			// example, "h1" and then "h2" produce "h1,h2". Duplicates are not removed.
			text = string.IsNullOrEmpty(text) ? val : (text + "," + val);
			settings.AssociatedHeaderCellIds = text;
		}

		/// <summary>
		/// The headers container element has no effect, and its header children are handled one by
		/// one by LoadHeaderElement.
		/// </summary>
		private static void LoadHeadersElement(XmlPartManagerBase partManager)
		{
		}

		private static void LoadHiddenElement(XmlPartManagerBase partManager)
		{
			bool flag;
			// Unlike the other loaders, this one reads the element before checking the stack, so
			// the element is consumed even when no target is found.
			WordProcessingMLMain.ReadHiddenElement(partManager, out flag);
			TableRowSettings settings = partManager.ContextStack.Get<TableRowSettings>();
			if (settings != null)
			{
				// Row settings take precedence, and a style is considered only when no
				// TableRowSettings is on the stack.
				settings.Hidden = flag;
				return;
			}
			
			RichTextStyleBase style = partManager.ContextStack.Get<RichTextStyleBase>();
			if (style != null)
			{
				// Only a true value changes the style, setting it to Hidden. A false value leaves
				// the existing DisplayMode unchanged.
				if (flag)
				{
					style.DisplayMode = StyleDisplayMode.Hidden;
				}
			}
		}

		private static void LoadHideMarkElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<TableCellSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadHideMarkElement(partManager, out val);
			settings.HideMark = val;
		}

		private static void LoadHighlightElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			ST_HighlightColor val = default(ST_HighlightColor);
			WordProcessingMLMain.ReadHighlightElement(partManager, ref val);
			settings.HighlightColor = DocXUtilities.ToHighlightColor(val);
		}

		private static void LoadICsElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadICsElement(partManager, out val);
			settings.ComplexScriptItalics = val;
		}

		private static void LoadIElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadIElement(partManager, out val);
			settings.Italics = val;
		}

		private static void LoadIlvlElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<ParagraphSettings>();
			if (settings == null)
				return;

			ST_DecimalNumber val = default(ST_DecimalNumber);
			WordProcessingMLMain.ReadIlvlElement(partManager, ref val);
			// The list level is cast from the decimal number type to int without any range check.
			settings.ListLevel = (int)val;
		}

		private static void LoadImprintElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<CharacterSettings>();
			if (settings == null)
				return;

			bool val;
			WordProcessingMLMain.ReadImprintElement(partManager, out val);
			// The imprint element is stored as the Engrave character setting.
			settings.Engrave = val;
		}

		private static void LoadIndElement(XmlPartManagerBase partManager)
		{
			var settings = partManager.ContextStack.Get<ParagraphSettings>();
			if (settings == null)
				return;
			
			ST_SignedTwipsMeasure? val;
			ST_DecimalNumber? val2;
			ST_SignedTwipsMeasure? val3;
			ST_DecimalNumber? val4;
			ST_TwipsMeasure? val5;
			ST_DecimalNumber? val6;
			ST_TwipsMeasure? val7;
			ST_DecimalNumber? val8;
			WordProcessingMLMain.ReadIndElement(partManager, out val, out val2, out val3, out val4, out val5, out val6, out val7, out val8);
			// A fresh indentation object replaces any earlier one and is attached before it is
			// filled, so a previous Start, End or FirstLine is discarded.
			ParagraphIndentationSettings newSettings = new ParagraphIndentationSettings();
			settings.Indentation = newSettings;

			ST_DecimalNumber? st_DecimalNumber = val2;
			int? val9 = (st_DecimalNumber != null) ? new int?((int)st_DecimalNumber.GetValueOrDefault()) : null;
			// Each side combines an optional twips measure with an optional character count, cast
			// to int. CreateIndentation decides the result, including whether it is null.
			newSettings.Start = RichTextCommonPartHelpers.CreateIndentation(val, val9);

			ST_DecimalNumber? st_DecimalNumber2 = val4;
			int? val10 = (st_DecimalNumber2 != null) ? new int?((int)st_DecimalNumber2.GetValueOrDefault()) : null;
			newSettings.End = RichTextCommonPartHelpers.CreateIndentation(val3, val10);

			// The first attribute pair wins: when either of its values is present, the second pair
			// is ignored even if it also has values.
			if (val5 != null || val6 != null)
			{
				ST_TwipsMeasure? val12 = val5;

				ST_DecimalNumber? st_DecimalNumber4 = val6;
				int? val13 = (st_DecimalNumber4 != null) ? new int?((int)st_DecimalNumber4.GetValueOrDefault()) : null;

				Indentation? val14 = RichTextCommonPartHelpers.CreateIndentation(val12, val13);
				Indentation? val15 = val14;
				// If CreateIndentation returns null, FirstLine stays unset. The pair that produced
				// the value decides the boolean passed to FirstLineIndentation: true for the first
				// pair, false for the second.
				if (val15 != null)
				{
					newSettings.FirstLine = new FirstLineIndentation(val15.Value, true);
				}
			}
			else if (val7 != null || val8 != null)
			{
				ST_TwipsMeasure? val17 = val7;

				ST_DecimalNumber? st_DecimalNumber6 = val8;
				int? val18 = (st_DecimalNumber6 != null) ? new int?((int)st_DecimalNumber6.GetValueOrDefault()) : null;

				Indentation? val19 = RichTextCommonPartHelpers.CreateIndentation(val17, val18);
				Indentation? val20 = val19;
				if (val20 != null)
				{
					newSettings.FirstLine = new FirstLineIndentation(val20.Value, false);
				}
			}

		}
	}
}
