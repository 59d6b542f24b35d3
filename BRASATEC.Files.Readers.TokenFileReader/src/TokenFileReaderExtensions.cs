/*
 * Extension methods that read the next token and check it as a positive integer, an integer or a
 * culture-specific number. Failures throw with the field name and the reader's Line and Token. At
 * end of file each returns a sentinel instead of throwing.
 */
using System;
using System.Globalization;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Files.Readers.TokenFileReader
{
    public static class TokenFileReaderExtensions
    {
        public static Int32 GetPositiveInteger(this TokenFileReader reader, String strErrorField)
        {
            String strNum = reader.GetNextToken();
            if (strNum == null)
                return -1;

            if (!strNum.IsPositiveInteger())
                throw new Exception(String.Format("The {3} ({0}) on line {1}, position {2} is not valid.", strNum, reader.Line, reader.Token, strErrorField));

            return Convert.ToInt32(strNum);
        }

        public static Int32 GetInteger(this TokenFileReader reader, String strErrorField, Int32 iEOFCode)
        {
            String strNum = reader.GetNextToken();
            // The caller chooses the end-of-file value because any integer, including -1, may be
            // real data.
            if (strNum == null)
                return iEOFCode;

            if (!strNum.IsInteger())
                throw new Exception(String.Format("The {3} ({0}) on line {1}, position {2} is not valid.", strNum, reader.Line, reader.Token, strErrorField));

            return Convert.ToInt32(strNum);
        }

        public static Double GetNumber(this TokenFileReader reader, CultureInfo locale, String strErrorField)
        {
            String strNum = reader.GetNextToken();
            if (strNum == null)
                return Double.NaN;

            if (!strNum.IsNumber(locale, false))
                throw new Exception(String.Format("The {3} ({0}) on line {1}, position {2} is not valid.", strNum, reader.Line, reader.Token, strErrorField));

            // Parsing uses the same culture as validation, so "1,5" under a comma-decimal culture
            // gives 1.5.
            return Convert.ToDouble(strNum, locale);
        }
    }
}
