/*
 * Turns text into the character stream for a Code 128 symbol, choosing among sets A, B and C as it
 * goes, and also formats GS1 element strings for people to read. ConvertCode picks a start set
 * from the first characters, then loops, handing the current set to one of the three
 * ProcessCurrentCode methods. Those methods append set switches, converted characters or packed
 * digit pairs and move a shared index forward by reference. Digit runs are found by AreDigitsNext
 * and packed by PackCodeDigits, whose length prefix tells ConvertDigitsForSetC how far to advance.
 * The Fnc1Char input marker is written out as Fnc1Code and is skipped when digits are counted.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    internal class Code128Encoder
    { 
        /// <summary>
        /// Marker for FNC1 in the input text; it is the only character above 127 that
        /// AreCharsValidForCode128 accepts.
        /// </summary>
        private const char Fnc1Char = '\u00CA';
        /// <summary>
        /// Start characters for sets A, B and C, written once at the head of the output.
        /// </summary>
        private const char SetA = 'g';
        private const char SetB = 'h';
        private const char SetC = 'i';
        /// <summary>
        /// Mid-stream switch characters for each set, written when the encoder changes set after
        /// the start.
        /// </summary>
        private const char CodeA = 'e';
        private const char CodeB = 'd';
        private const char CodeC = 'c';
        /// <summary>
        /// Output character written wherever an FNC1 is needed, either for UCC mode or for an input
        /// Fnc1Char.
        /// </summary>
        private const char Fnc1Code = 'f';

        /// <summary>
        /// Only the UCC type is checked against GS1 application identifiers; every other type is
        /// returned unchanged.
        /// </summary>
        public static string VerifyUccValue(string code, Code128CodeType type)
        {
            if (type != Code128CodeType.Ucc)
                return code;

            return Gs1Helper.VerifyApplicationIdentifier(code, Fnc1Char);
        }
        /// <summary>
        /// Returns the start character, optional FNC1 and the encoded data, or an empty string when
        /// any character is above 127 and is not Fnc1Char.
        /// </summary>
        public static string ConvertCode(string code, bool ucc)
        {
            string converted = "";
            int textLength = code.Length;
            // Empty input still yields a start B, plus FNC1 in UCC mode, so the caller always gets
            // a start character.
            if (textLength == 0)
            {
                converted += SetB;
                if (ucc)
                    converted += Fnc1Code;       // UCC-128 code

                return converted;
            }

            if (AreCharsValidForCode128(code) == false)
                return string.Empty;

            int curChar = code[0];
            char currentCode = SetB;
            int index = 0; // current char index in text being converted to Code128

            // Look ahead to find next 2 if set C is optimal
            if (AreDigitsNext(code, index, 2))
            {
                // Two leading digits are enough to start in set C. When UCC already wrote an FNC1
                // and the text begins with Fnc1Char, that marker is skipped so FNC1 is not written
                // twice.
                currentCode = SetC;
                converted += currentCode;
                if (ucc)
                {
                    converted += Fnc1Code; // UCC-128 code
                    if (curChar == Fnc1Char)
                        index++;
                }

                ConvertDigitsForSetC(code, ref converted, ref index, 2);
            }
            else if (curChar < 32)
            {
                // A leading control character below 32 can only be encoded in set A, so the symbol
                // starts there.
                currentCode = SetA;
                converted += currentCode;
                if (ucc)
                    converted += Fnc1Code;       // UCC-128 code

                converted += Code128Algorithm.ConvertToAscii(curChar, currentCode);
                index++;
            }
            else
            {
                currentCode = SetB;
                converted += currentCode;
                // In UCC mode a leading Fnc1Char yields a single Fnc1Code, since the marker itself
                // is not converted.
                if (ucc || curChar == Fnc1Char)
                    converted += Fnc1Code;       // UCC-128 code

                if (curChar != Fnc1Char)
                    converted += Code128Algorithm.ConvertToAscii(curChar, currentCode);
                index++;
            }

            // Each pass consumes at least one input character, so the loop ends once the index
            // reaches the end.
            while (index < textLength)
            {
                switch (currentCode)
                {
                    case SetA:
                        ProcessCurrentCodeA(code, ref converted, ref curChar, ref currentCode, ref index);
                        break;
                    case SetB:
                        ProcessCurrentCodeB(code, ref converted, ref curChar, ref currentCode, ref index);
                        break;
                    case SetC:
                        ProcessCurrentCodeC(code, ref converted, ref curChar, ref currentCode, ref index);
                        break;
                }
            }
            return converted;
        }

        /// <summary>
        /// Walks the text one application identifier at a time and wraps each identifier in
        /// parentheses, for example "(10)ABC". Any text it cannot split is appended at the end with
        /// FNC1 and other non-printing characters removed.
        /// </summary>
        public static string GetHumanReadableUccEan(string code)
        {
            StringBuilder sb = new StringBuilder();
            string fnc1 = Fnc1Char.ToString();
            while (true)
            {
                if (code.StartsWith(fnc1, StringComparison.CurrentCulture))
                {
                    code = code.Substring(1);
                    continue;
                }

                int length = 0;
                int aiLength = 0;

                // Tries prefixes of 2, 3 and 4 characters, taking the first one that parses as an
                // integer and maps to a non-zero length. Because the key is numeric, "01" is
                // looked up as 1.
                for (int i = 2; i < 5; i++)
                {
                    if (code.Length < i)
                        break;

                    int ai;
                    if (!int.TryParse(code.Substring(0, i), NumberStyles.Integer, CultureInfoHelper.CultureToUse, out ai))
                        break;
                    if (Gs1Helper.AIs.ContainsKey(ai))
                    {
                        length = Gs1Helper.AIs[ai];
                        if (length != 0)
                        {
                            aiLength = i;
                            break;
                        }
                    }
                }

                // With no known identifier the loop stops and the remainder goes through the final
                // RemoveFnc1.
                if (length == 0 || aiLength == 0)
                    break;

                sb.Append('(').Append(code.Substring(0, aiLength)).Append(')');
                code = code.Substring(aiLength);

                if (length > 0)
                {
                    // A positive table value is taken to include the identifier digits, so a value
                    // of 16 with a 2-digit identifier leaves 14 data characters.
                    length -= aiLength;
                    // When the fixed field reaches or passes the end of the text, the loop stops
                    // and the remainder is appended by the final RemoveFnc1.
                    if (code.Length <= length)
                        break;

                    sb.Append(RemoveFnc1(code.Substring(0, length)));
                    code = code.Substring(length);
                }
                else
                {
                    // A negative table value marks a variable-length field, which ends at the next
                    // Fnc1Char; without one, the rest of the text is the last field.
                    int index = code.IndexOf(Fnc1Char);
                    if (index < 0)
                        break;

                    sb.Append(code.Substring(0, index));
                    code = code.Substring(index + 1);
                }
            }
            sb.Append(RemoveFnc1(code));
            return sb.ToString();
        }
        /// <summary>
        /// Keeps only printable ASCII from space to '~', so FNC1 markers, control characters and
        /// DEL are removed.
        /// </summary>
        public static string RemoveFnc1(string code)
        {

            int len = code.Length;
            StringBuilder result = new StringBuilder(len);
            for (int i = 0; i < len; ++i)
            {
                char c = code[i];
                if (c >= ' ' && c <= '~')
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Stays in set C while a full digit pair follows. Otherwise it takes one character and
        /// switches to A for a control character or to B for anything else.
        /// </summary>
        private static void ProcessCurrentCodeC(string code, ref string res, ref int c, ref char currentCode, ref int index)
        {
            // Check if we are in numeric block
            if (AreDigitsNext(code, index, 2))
                ConvertDigitsForSetC(code, ref res, ref index, 2);
            else
            {
                // An Fnc1Char is valid in every set, so it is written without a set change.
                c = code[index++];
                if (c == Fnc1Char)
                {
                    res += Fnc1Code; // UCC-128 code
                }
                else
                {
                    if (c < 32)
                    {
                        currentCode = SetA;
                        res += CodeA;
                    }
                    else
                    {
                        currentCode = SetB;
                        res += CodeB;
                    }
                    res += Code128Algorithm.ConvertToAscii(c, currentCode);
                }
            }
        }

        /// <summary>
        /// Moving from B to C costs a switch character, so it needs four digits ahead rather than
        /// the two used at the start.
        /// </summary>
        private static void ProcessCurrentCodeB(string code, ref string res, ref int c, ref char currentCode, ref int index)
        {
            // Check if we are in numeric block
            if (AreDigitsNext(code, index, 4))
            {
                currentCode = SetC;
                res += CodeC;
                ConvertDigitsForSetC(code, ref res, ref index, 4);
            }
            else
            {
                c = code[index++];
                if (c == Fnc1Char)
                {
                    res += Fnc1Code; // UCC-128 code
                }
                else
                {
                    // Set B cannot encode control characters, so these switch to A before
                    // conversion.
                    if (c < 32)
                    {
                        currentCode = SetA;
                        res += CodeA;
                    }
                    res += Code128Algorithm.ConvertToAscii(c, currentCode);
                }
            }

        }

        /// <summary>
        /// Set A is left for C on four digits ahead, or for B on any character above 95, such as
        /// lower-case letters, which A cannot encode.
        /// </summary>
        private static void ProcessCurrentCodeA(string code, ref string res, ref int c, ref char currentCode, ref int index)
        {
            // Check if we are in numeric block
            if (AreDigitsNext(code, index, 4))
            {
                currentCode = SetC;
                res += CodeC;
                ConvertDigitsForSetC(code, ref res, ref index, 4);
            }
            else
            {
                c = code[index++];
                if (c == Fnc1Char)
                {
                    res += Fnc1Code; // UCC-128 code
                }
                else
                {
                    if (c > 95)
                    {
                        currentCode = SetB;
                        res += CodeB;
                    }
                    res += Code128Algorithm.ConvertToAscii(c, currentCode);
                }
            }
        }

        /// <summary>
        /// The first character of the packed string is the count of input characters consumed,
        /// including any Fnc1Char. The rest is the output, so for "1234" with 4 digits the index
        /// moves by 4 and two pair values, 12 and 34, are appended.
        /// </summary>
        private static void ConvertDigitsForSetC(string code, ref string res, ref int index, int digitNum)
        {
            string digits = PackCodeDigits(code, index, digitNum);
            index = index + digits[0];
            res = res + digits.Substring(1);
        }

        /// <summary>
        /// Fnc1Char is allowed even though its code is above 127; all other characters must be 127
        /// or below.
        /// </summary>
        private static bool AreCharsValidForCode128(string code)
        {
            int c = 0;
            for (int i = 0; i < code.Length; ++i)
            {
                c = code[i];
                if (c > 127 && c != Fnc1Char)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The caller must first confirm with AreDigitsNext that the digits are there, since this
        /// method reads pairs without checking bounds or digit values.
        /// </summary>
        private static string PackCodeDigits(string code, int textIndex, int digitsNum)
        {
            StringBuilder result = new StringBuilder();

            // Convert each pair of digits to a single character
            int begin = textIndex;
            while (digitsNum > 0)
            {
                // A marker before a pair is copied as Fnc1Code and does not count toward
                // digitsNum.
                if (code[textIndex] == Fnc1Char)
                {
                    result.Append(Fnc1Code);
                    ++textIndex;
                }
                else
                {
                    digitsNum -= 2;
                    int digit1 = code[textIndex++] - '0';
                    int digit2 = code[textIndex++] - '0';
                    result.Append((char)(digit1 * 10 + digit2));
                }
            }

            // Append length at beginning of result
            result.Insert(0, (char)(textIndex - begin));
            // The prefix is a character whose code is the consumed count, so "12Ê34" packed for 4
            // digits gives a prefix of 5.
            return result.ToString();
        }

        /// <summary>
        /// Counts digits from codeIndex while skipping any Fnc1Char, so "Ê12Ê34" has 4 digits. The
        /// digits of one pair must be adjacent, and the text must not end before the count is
        /// reached.
        /// </summary>
        private static bool AreDigitsNext(string code, int codeIndex, int digitsNum)
        {
            int length = code.Length;
            while (codeIndex < length && digitsNum > 0)
            {
                if (code[codeIndex] == Fnc1Char)
                {
                    codeIndex++;
                    continue;
                }

                // For an odd count the last group is a single digit; otherwise the digits are
                // checked two at a time.
                int n = Math.Min(2, digitsNum);
                if (codeIndex + n > length)
                    return false;

                while (n-- > 0)
                {
                    char c = code[codeIndex++];
                    if (c < '0' || c > '9')
                        return false;

                    --digitsNum;
                }
            }
            // A return of true means exactly digitsNum digits were found before the end of the
            // text.
            return digitsNum == 0;
        }
    }
}
