/*
 * Builds the list of format categories that a cell-format dialog shows, each holding format masks
 * and, where computed, preview text. GetFormatCategories assembles the categories in a fixed order
 * and adjusts the numeric masks to the workbook culture's decimal and group separators through
 * LocalizeFormat. GetPreviewText renders a sample value with a mask to produce the text shown next
 * to it. The final Custom category gathers the masks of every earlier category except General,
 * sorts them, puts General back in front and appends the workbook's own custom formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core.Dialogs
{
    /// <summary>
    /// Supplies formats for use in a UI dialog for choosing a cell format
    /// </summary>
    internal class SpreadsheetDialogFormatsService : ISpreadsheetDialogFormatsService
    {
        /// <summary>
        /// Formats one sample value with the given mask through the calc engine's ValueFormatter,
        /// using the workbook's resolved culture, and hands back only the resulting text.
        /// </summary>
        private void GetPreviewText(Workbook workbook, string format, double value, string valueAsString, out string previewText)
        {
            // The same numeric value is passed both as the value to format and as a third
            // argument, together with its string form; no options are set.
            var result = new Synetors.Documents.Excel.CalcEngine.ValueFormatter(workbook, format, workbook.CultureResolved).FormatValue(value, valueAsString, value, 0, null, null, false, Documents.Excel.CalcEngine.ValueFormatterOptions.None);

            previewText = result.Text;
        }

        /// <summary>
        /// Rewrites a mask written with "." as decimal and "," as group separator into the target
        /// culture's separators; a null or empty mask is returned unchanged.
        /// </summary>
        private string LocalizeFormat(string format, string decimalSeparator, string groupSeparator)
        {
            if(string.IsNullOrEmpty(format))
            {
                return format;
            }

            // The dots are first parked under a temporary marker so the later comma replacement
            // cannot be confused with them. For a culture with decimal "," and group ".",
            // "#,##0.00" becomes "#,##0QPWO00", then "#.##0QPWO00", then "#.##0,00".
            if(decimalSeparator != ".")
            {
                format = format.Replace(".", "QPWO");
            }

            // Every comma in the mask is replaced, including one that is not a group separator.
            if(groupSeparator != ",")
            {
                format = format.Replace(",", groupSeparator);
            }

            // Same condition as the first step, so the marker is only ever inserted and removed
            // together.
            if(decimalSeparator != ".")
            {
                format = format.Replace("QPWO", decimalSeparator);
            }

            return format;
        }

        /// <summary>
        /// Builds a fresh list on each call, in this order: General, Number, Currency, Accounting,
        /// Date, Time, Percentage, Fraction, Scientific, Text, Special, Custom. The Custom step
        /// depends on General staying at index 0.
        /// </summary>
        public List<SpreadsheetDialogFormatCategory> GetFormatCategories(Documents.Excel.Workbook workbook)
        {
            // Looks up a localized resource string by key with no format arguments; every category
            // name, header and description comes through here.
            Func<string, string> getText = s => SpreadsheetUtilities.GetResourceString(null, s, new object[0]);
            var result = new List<SpreadsheetDialogFormatCategory>();

            var formatCategoryGeneral = new SpreadsheetDialogFormatCategory()
            {
                CategoryName = getText("FormatInfo_General"),
                DecimalPlaces = -1,
                AreFormatsVisible = false,
                Description = getText("FormatInfo_General_NumberFormat_Description"),
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.General
            };

            // This General mask object is reused later as the first entry of the Custom category.
            formatCategoryGeneral.AddFormat("General");
            result.Add(formatCategoryGeneral);

            // When no workbook is passed, a new Workbook supplies the culture for separators and
            // previews and the list of custom formats, so in that case the culture comes from a
            // default workbook.
            var workbookHelper = workbook ?? new Workbook();
            string decimalSeparator = workbookHelper.CultureResolved.NumberFormat.NumberDecimalSeparator;
            string groupSeparator = workbookHelper.CultureResolved.NumberFormat.NumberGroupSeparator;

            // Number
            var formatCategoryNumber = new SpreadsheetDialogFormatCategoryEx()
            {
                DecimalSeparator = decimalSeparator,
                GroupSeparator = groupSeparator,
                CategoryName = getText("FormatInfo_Number"),
                FormatsHeader = getText("FormatInfo_FormatHeader_NegativeNumbers"),
                Description = getText("FormatInfo_Number_NumberFormat_Description"),
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Number
            };

            // These locals are reused by every category below; valueNumber is overwritten for the
            // date and time previews.
            string previewText = string.Empty;
            string format = string.Empty;
            double valueNumber = 0.0;

            // A negative sample, so the previews show how each mask's negative section looks.
            valueNumber = -1234.1;
            // The preview is rendered with the already localized mask, so it matches what the
            // dialog will store.
            format = LocalizeFormat("0.00", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryNumber.Formats.Add(new SpreadsheetDialogFormat(format, previewText));

            // Masks with a [Red] negative section also get the colour "#FF0000" so the dialog can
            // show the preview in red.
            format = LocalizeFormat("0.00;[Red]0.00", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryNumber.Formats.Add(new SpreadsheetDialogFormat(format, previewText, "#FF0000"));

            format = LocalizeFormat("0.00;(#.00)", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryNumber.Formats.Add(new SpreadsheetDialogFormat(format, previewText));

            format = LocalizeFormat("0.00;[Red](#.00)", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryNumber.Formats.Add(new SpreadsheetDialogFormat(format, previewText, "#FF0000"));
            result.Add(formatCategoryNumber);

            // Currency
            var formatCategoryCurrency = new SpreadsheetDialogFormatCategoryEx()
            {
                DecimalSeparator = decimalSeparator,
                GroupSeparator = groupSeparator,
                CategoryName = getText("FormatInfo_Currency"),
                FormatsHeader = getText("FormatInfo_FormatHeader_NegativeNumbers"),
                Description = getText("FormatInfo_Currency_NumberFormat_Description"),
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Currency
            };

            // Only the separators are localized; the "$" sign stays as written.
            format = LocalizeFormat("$#,##0.00", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryCurrency.Formats.Add(new SpreadsheetDialogFormat(format, previewText));

            format = LocalizeFormat("$#,##0.00;[Red]$#,##0.00", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryCurrency.Formats.Add(new SpreadsheetDialogFormat(format, previewText, "#FF0000"));

            // In "_)" the underscore pads by the width of the following ")", so positive values
            // line up with parenthesised negatives.
            format = LocalizeFormat("$#,##0.00_);($#,##0.00)", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryCurrency.Formats.Add(new SpreadsheetDialogFormat(format, previewText));

            format = LocalizeFormat("$#,##0.00_);[Red]($#,##0.00)", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryCurrency.Formats.Add(new SpreadsheetDialogFormat(format, previewText, "#FF0000"));
            result.Add(formatCategoryCurrency);

            // Accounting
            var formatCategoryAccounting = new SpreadsheetDialogFormatCategoryEx()
            {
                DecimalSeparator = decimalSeparator,
                GroupSeparator = groupSeparator,
                CategoryName = getText("FormatInfo_Accounting"),
                AreFormatsVisible = false,
                Description = getText("FormatInfo_Accounting_NumberFormat_Description"),
                DecimalPlaces = 2,
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Accounting
            };

            // Four sections: positive, negative, zero (shown as a dash) and text. The category
            // shows no format list and uses 2 decimal places.
            format = LocalizeFormat("_($* #,##0.00_);_($* (#,##0.00);_($* \" - \"??_);_(@_)", decimalSeparator, groupSeparator);
            GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
            formatCategoryAccounting.Formats.Add(new SpreadsheetDialogFormat(format, previewText));
            result.Add(formatCategoryAccounting);

            // Date Time
            var formatCategoryDate = new SpreadsheetDialogFormatCategory()
            {
                CategoryName = getText("FormatInfo_Date"),
                DecimalPlaces = -1,
                FormatsHeader = getText("FormatInfo_FormatHeader_Type"),
                Description = getText("FormatInfo_Date_NumberFormat_Description"),
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Date
            };

            // Date masks come from a single resource string with one mask per line, accepting
            // CRLF, CR or LF line breaks and dropping empty lines; they are not passed through
            // LocalizeFormat.
            string[] dateFormats = getText("FormatCellsDialog_NumberTab_DateFormatMasks").Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // A fixed sample date with a time part is converted to the workbook's numeric value,
            // replacing the negative sample used above.
            DateTime dateTimePreview = new DateTime(2012, 3, 14, 13, 30, 55);
            Documents.Excel.Utilities.TryGetNumericValue(workbookHelper, dateTimePreview, out valueNumber);

            foreach (var dateFormat in dateFormats)
            {
                format = dateFormat;
                GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
                // Masks containing either of these locale markers get an asterisk in front of
                // their preview text.
                if (dateFormat.Contains("[$-F800") || dateFormat.Contains("[$-F400"))
                {
                    previewText = "*" + previewText;
                }
                formatCategoryDate.Formats.Add(new SpreadsheetDialogFormat(format, previewText));
            }
            result.Add(formatCategoryDate);

            // Time
            var formatCategoryTime = new SpreadsheetDialogFormatCategory()
            {
                CategoryName = getText("FormatInfo_Time"),
                DecimalPlaces = -1,
                FormatsHeader = getText("FormatInfo_FormatHeader_Type"),
                Description = getText("FormatInfo_Time_NumberFormat_Description"),
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Time
            };

            // Time masks are previewed with the same numeric date-time value computed for the date
            // category, so this category must stay after it.
            var timeFormats = getText("FormatCellsDialog_NumberTab_TimeFormatMasks").Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var timeFormat in timeFormats)
            {
                format = timeFormat;
                GetPreviewText(workbookHelper, format, valueNumber, valueNumber.ToString(), out previewText);
                if (timeFormat.Contains("[$-F800") || timeFormat.Contains("[$-F400"))
                {
                    previewText = "*" + previewText;
                }
                formatCategoryTime.Formats.Add(new SpreadsheetDialogFormat(format, previewText));
            }
            result.Add(formatCategoryTime);

            // Percentage
            var formatCategoryPercentage = new SpreadsheetDialogFormatCategoryEx()
            {
                DecimalSeparator = decimalSeparator,
                GroupSeparator = groupSeparator,
                CategoryName = getText("FormatInfo_Percentage"),
                Description = getText("FormatInfo_Percentage_NumberFormat_Description"),
                AreFormatsVisible = false,
                DecimalPlaces = 2,
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Percentage
            };

            // A single mask with no preview; the dialog's decimal places value of 2 matches the
            // two zeros in it.
            formatCategoryPercentage.AddFormat(LocalizeFormat("0.00%", decimalSeparator, groupSeparator));
            result.Add(formatCategoryPercentage);

            // Fraction
            var formatCategoryFraction = new SpreadsheetDialogFormatCategory()
            {
                CategoryName = getText("FormatInfo_Fraction"),
                DecimalPlaces = -1,
                FormatsHeader = getText("FormatInfo_FormatHeader_Type"),
                Description = string.Empty,
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Fraction
            };
            // Fraction and Special entries use a localized label as their display text instead of
            // a formatted preview.
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ?/?", getText("FormatInfo_Fraction_OneDigit")));
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ??/??", getText("FormatInfo_Fraction_TwoDigits")));
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ???/???", getText("FormatInfo_Fraction_ThreeDigits")));
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ?/2", getText("FormatInfo_Fraction_Halves")));
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ?/4", getText("FormatInfo_Fraction_Quarters")));
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ?/8", getText("FormatInfo_Fraction_Eighths")));
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ??/16", getText("FormatInfo_Fraction_Sixteenths")));
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ??/10", getText("FormatInfo_Fraction_Tenths")));
            formatCategoryFraction.Formats.Add(new SpreadsheetDialogFormat("# ??/100", getText("FormatInfo_Fraction_Hundreths")));
            result.Add(formatCategoryFraction);

            // Scientific
            var formatCategoryScientific = new SpreadsheetDialogFormatCategoryEx()
            {
                DecimalSeparator = decimalSeparator,
                GroupSeparator = groupSeparator,
                CategoryName = getText("FormatInfo_Scientific"),
                Description = string.Empty,
                AreFormatsVisible = false,
                DecimalPlaces = 2,
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Scientific
            };

            // Like Percentage, one localized mask with no preview and the format list hidden.
            formatCategoryScientific.AddFormat(LocalizeFormat("0.00E+00", decimalSeparator, groupSeparator));
            result.Add(formatCategoryScientific);

            // Text
            var formatCategoryText = new SpreadsheetDialogFormatCategory()
            {
                CategoryName = getText("FormatInfo_Text"),
                Description = getText("FormatInfo_Text_NumberFormat_Description"),
                AreFormatsVisible = false,
                DecimalPlaces = -1,
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Text
            };

            // "@" is the text placeholder, so cell contents are shown as entered.
            formatCategoryText.AddFormat("@");
            result.Add(formatCategoryText);

            // Special
            var formatCategorySpecial = new SpreadsheetDialogFormatCategory()
            {
                CategoryName = getText("FormatInfo_Special"),
                DecimalPlaces = -1,
                FormatsHeader = getText("FormatInfo_FormatHeader_Type"),
                Description = getText("FormatInfo_Special_NumberFormat_Description"),
                CategoryType = SpreadsheetDialogFormatCategory.FormatCategoryType.Special
            };

            formatCategorySpecial.Formats.Add(new SpreadsheetDialogFormat("00000", getText("FormatInfo_Special_ZipCode")));
            formatCategorySpecial.Formats.Add(new SpreadsheetDialogFormat("00000-0000", getText("FormatInfo_Special_ZipCodePlus4")));
            // The conditional section formats numbers up to 9999999 as a seven-digit number and
            // larger ones with a parenthesised area code.
            formatCategorySpecial.Formats.Add(new SpreadsheetDialogFormat("[<=9999999]###-####;(###) ###-####", getText("FormatInfo_Special_PhoneNumber")));
            formatCategorySpecial.Formats.Add(new SpreadsheetDialogFormat("000-00-0000", getText("FormatInfo_Special_SocialSecurityNumber")));
            result.Add(formatCategorySpecial);

            // Custom
            var formatCategoryCustom = new SpreadsheetDialogFormatCategory()
            {
                CategoryName = getText("FormatInfo_Custom"),
                DecimalPlaces = -1,
                FormatsHeader = getText("FormatInfo_FormatHeader_Type"),
                IsCustom = true,
                Description = getText("FormatInfo_Custom_NumberFormat_Description"),
            };
            // Starts at 1 to skip General, which is reinserted at the front after sorting.
            for (int i = 1; i < result.Count; i++)
            {
                foreach (SpreadsheetDialogFormat categoryFormat in result[i].Formats)
                {
                    formatCategoryCustom.AddFormat(categoryFormat.Mask);
                }
            }
            // Sorted by mask string with the default string comparer; only the built-in masks
            // collected above are sorted.
            formatCategoryCustom.Formats = formatCategoryCustom.Formats.Select(s => s).OrderBy(s => s.Mask).ToList();
            // Puts the same General format object from the first category at position 0, ahead of
            // the sorted masks.
            formatCategoryCustom.Formats.Insert(0, result[0].Formats[0]);

            // Adds the workbook's own custom formats after the sorted list, in index order and
            // unsorted.
            var customFormatIndices = workbookHelper.Formats.GetCustomFormatIndices();
            foreach (var customFormatIndex in customFormatIndices)
            {
                var customMask = workbookHelper.Formats[customFormatIndex];
                // A workbook mask is added only if no entry already in the Custom list has an
                // equal mask string.
                if (formatCategoryCustom.Formats.FirstOrDefault(f => f.Mask == customMask) == null)
                {
                    formatCategoryCustom.AddFormat(customMask);
                }
            }

            // Custom is added last and is marked only by IsCustom, since no CategoryType is set
            // for it.
            result.Add(formatCategoryCustom);

            return result;
        }
    }
}
