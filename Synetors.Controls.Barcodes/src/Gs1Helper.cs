using System.Collections.Generic;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    /// <summary>
    /// GS1 application identifiers and check digits (GS1 General Specifications).
    /// </summary>
    internal static class Gs1Helper
    {
        /// <summary>
        /// Length of each application identifier's element string, AI digits included: positive
        /// for a fixed length, minus the greatest length for a variable one, which ends at FNC1.
        /// </summary>
        internal static readonly Dictionary<int, int> AIs = CreateAIs();

        /// <summary>
        /// Gets the GS1 check digit of the digits given: weights 3 and 1 alternate from the
        /// rightmost digit, and the check digit brings the sum up to a multiple of ten.
        /// </summary>
        internal static string GenerateCheckDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int digit = digits[digits.Length - 1 - i] - '0';
                sum += (i % 2 == 0) ? 3 * digit : digit;
            }

            return ((10 - (sum % 10)) % 10).ToString(CultureInfoHelper.CultureToUse);
        }

        /// <summary>
        /// Turns "(AI)data(AI)data..." into the element strings one after the other, with fnc1
        /// after each variable-length field that another field follows. Returns an empty string
        /// when an AI is unknown or a field's length does not fit its AI.
        /// </summary>
        internal static string VerifyApplicationIdentifier(string code, char fnc1)
        {
            StringBuilder result = new StringBuilder();
            int index = 0;
            while (!string.IsNullOrEmpty(code) && index < code.Length)
            {
                int close = code.IndexOf(')', index);
                if (code[index] != '(' || close < 0)
                {
                    return string.Empty;
                }

                string ai = code.Substring(index + 1, close - index - 1);
                int next = code.IndexOf('(', close);
                string data = next < 0 ? code.Substring(close + 1) : code.Substring(close + 1, next - close - 1);
                int length;
                if (!IsAI(ai) || !AIs.TryGetValue(int.Parse(ai, CultureInfoHelper.CultureToUse), out length) || data.Length == 0
                    || (length > 0 && ai.Length + data.Length != length) || (length < 0 && ai.Length + data.Length > -length))
                {
                    return string.Empty;
                }

                foreach (char c in data)
                {
                    if (c < '!' || c > '~')
                    {
                        return string.Empty;
                    }
                }

                result.Append(ai).Append(data);
                if (length < 0 && next >= 0)
                {
                    result.Append(fnc1);
                }

                index = next < 0 ? code.Length : next;
            }

            return result.ToString();
        }

        /// <summary>
        /// An AI is 2 to 4 digits; AIs below 100 have 2 digits, below 1000 have 3, others 4.
        /// </summary>
        private static bool IsAI(string ai)
        {
            if (ai.Length < 2 || ai.Length > 4)
            {
                return false;
            }

            foreach (char c in ai)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }

            int value = int.Parse(ai, CultureInfoHelper.CultureToUse);
            return ai.Length == (value < 100 ? 2 : value < 1000 ? 3 : 4);
        }

        private static Dictionary<int, int> CreateAIs()
        {
            Dictionary<int, int> ais = new Dictionary<int, int>
            {
                { 0, 20 }, { 1, 16 }, { 2, 16 }, { 10, -22 }, { 11, 8 }, { 12, 8 }, { 13, 8 }, { 15, 8 }, { 16, 8 }, { 17, 8 },
                { 20, 4 }, { 21, -22 }, { 22, -22 }, { 235, -31 }, { 240, -33 }, { 241, -33 }, { 242, -9 }, { 243, -23 },
                { 250, -33 }, { 251, -33 }, { 253, -33 }, { 254, -23 }, { 255, -28 }, { 30, -10 }, { 37, -10 },
                { 400, -33 }, { 401, -33 }, { 402, 20 }, { 403, -33 }, { 420, -23 }, { 421, -15 }, { 422, 6 }, { 423, -18 },
                { 424, 6 }, { 425, -18 }, { 426, 6 }, { 427, -6 }, { 7001, 17 }, { 7002, -34 }, { 7003, 14 }, { 7004, -8 },
                { 7005, -16 }, { 7006, 10 }, { 7007, -16 }, { 7008, -7 }, { 7009, -14 }, { 7010, -6 }, { 7020, -24 },
                { 7021, -24 }, { 7022, -24 }, { 7023, -34 }, { 8001, 18 }, { 8002, -24 }, { 8003, -34 }, { 8004, -34 },
                { 8005, 10 }, { 8006, 22 }, { 8007, -38 }, { 8008, -16 }, { 8009, -54 }, { 8010, -34 }, { 8011, -16 },
                { 8012, -24 }, { 8013, -29 }, { 8017, 22 }, { 8018, 22 }, { 8019, -14 }, { 8020, -29 }, { 8026, 22 },
                { 8110, -74 }, { 8111, 8 }, { 8112, -74 }, { 8200, -74 }, { 90, -32 },
            };

            // Trade measures (310n-369n, n the decimal point position): six digits each.
            for (int ai = 310; ai <= 369; ai++)
            {
                if (ai < 317 || (ai >= 320 && ai <= 337) || (ai >= 340 && ai <= 357) || ai >= 360)
                {
                    for (int n = 0; n <= 5; n++)
                    {
                        ais[(ai * 10) + n] = 10;
                    }
                }
            }

            for (int n = 0; n <= 9; n++)
            {
                ais[3900 + n] = -19;
                ais[3910 + n] = -22;
                ais[3920 + n] = -19;
                ais[3930 + n] = -22;
                ais[7030 + n] = -34;
            }

            for (int n = 0; n <= 4; n++)
            {
                ais[3940 + n] = 8;
                ais[3950 + n] = 10;
                ais[710 + n] = -23;
            }

            for (int ai = 410; ai <= 417; ai++)
            {
                ais[ai] = 16;
            }

            for (int ai = 91; ai <= 99; ai++)
            {
                ais[ai] = -92;
            }

            return ais;
        }
    }
}
