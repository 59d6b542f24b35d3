/*
 * Scans a thresholded row for EAN/UPC symbols and returns every valid read. Decode finds a start
 * guard with a left quiet zone, reads digits one at a time by closest pattern variance, switches
 * from left to right half at the middle guard, and after each digit asks the subclass whether the
 * final guard is due and whether the digits pass CheckData. Reads tied between patterns are
 * recorded in VariableDigitsInfo so FixData can retry the alternatives. The per-symbol buffers and
 * that dictionary are cleared whenever a candidate ends, succeeding or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Synetors.Controls.Barcodes
{
    //Abstract class for all decoder to extend.
    //each decoder must override CheckData function
    internal abstract class EanUpcDecoder : LinearBarcodeDecoder
    {
        /// <summary>
        /// Each digit spans 7 modules; used to size the quiet-zone checks.
        /// </summary>
        private const int EanUpcCharDensityModules = 7;
        private const int EanUpcCharMaxAvgVariance = 107;
        private const int EanUpcModuleMaxIndividualVariance = 179;

        /// <summary>
        /// Number of bars and spaces in one digit, taken from the pattern for '0'.
        /// </summary>
        internal static readonly int EanUpcCharLength;

        /// <summary>
        /// Maps each digit pattern to digit + "A", and its reversed pattern to digit + "B". Array
        /// keys compare by reference, so lookups use the same instances, as GetCharacter does by
        /// iterating Keys.
        /// </summary>
        private static readonly Dictionary<byte[], string> UpcCharsPatterns;
        /// <summary>
        /// Static, so shared by all decoders: digit position to the candidate digit+set strings
        /// that tied on variance there.
        /// </summary>
        private static Dictionary<int, List<string>> VariableDigitsInfo = new Dictionary<int, List<string>>();
        /// <summary>
        /// One code-set letter per decoded digit, kept parallel to the digit buffer.
        /// </summary>
        private StringBuilder CharsCodeSet;


        #region Members

        static EanUpcDecoder()
        {
            EanUpcCharLength = EanUpcAlgorithm.UpcChars['0'].Length;

            UpcCharsPatterns = new Dictionary<byte[],string>();
            var keys = EanUpcAlgorithm.UpcChars.Keys;            
            byte[] hexArray;
            foreach (char ch in keys)
            {
                hexArray = EanUpcAlgorithm.UpcChars[ch];
                UpcCharsPatterns.Add(hexArray, ch.ToString() + "A");
                UpcCharsPatterns.Add(ReverseByteArray(hexArray), ch.ToString() + "B");
            }
        }

        public override List<string> Decode(byte[] pixels)
        {
            this.ClearProperties();
            List<string> result = new List<string>();

            byte[] vals = this.ApplyThresholdFunctionByLuminanceThresh(pixels);

            if (vals == null)
                return result;

            StringBuilder currentData = new StringBuilder();
            CharsCodeSet = new StringBuilder();
            int pos = 0;
            int patternLengthAdditionalThresh = 3;

            // patternLengthAdditionalThresh stops the scan before the array end: 3 pixels at
            // first, then 25 start-guard widths once a guard is found.
            while (pos >= 0 && pos < vals.Length - patternLengthAdditionalThresh)
            {
                int barsAndSpacesCount = 0;
                int patternPos = FindPattern(vals, pos, EanUpcAlgorithm.FinderPattern, Black); //black start pattern
                if (patternPos.Equals(NotFound))
                    return result;

                // A module width is estimated as StartCharPixelsCount divided by the guard's
                // element count; without a quiet zone the scan moves past the first bar and
                // retries.
                if (patternPos > 0 && !HasLeftQuietZone(vals, patternPos, (int)Math.Round((double)StartCharPixelsCount / EanUpcAlgorithm.FinderPattern.Length), EanUpcCharDensityModules))
                {
                    pos = patternPos + GetBarPixelsNumber(vals, patternPos);
                    continue;
                }

                //init parameters
                pos = patternPos + StartCharPixelsCount;
                barsAndSpacesCount += EanUpcAlgorithm.FinderPattern.Length;
                patternLengthAdditionalThresh = StartCharPixelsCount * 25;
                FirstPixelOfPattern.Add(patternPos);
                bool isFirstGroup = true;

                while (true)
                {
                    // Left-half digits start with a space and right-half digits with a bar, hence
                    // White before the middle guard and Black after it.
                    int[] charPixels = GetCharPixels(vals, pos, EanUpcCharLength, isFirstGroup ? White : Black);

                    if (charPixels == null)
                    {
                        // On an unreadable digit the candidate is dropped: its start pixel,
                        // digits, code sets and tied positions are discarded and scanning resumes
                        // after the guard's first bar.
                        pos = patternPos + GetBarPixelsNumber(vals, patternPos);
                        FirstPixelOfPattern.RemoveAt(FirstPixelOfPattern.Count - 1);
                        currentData.Clear();
                        VariableDigitsInfo.Clear();
                        CharsCodeSet.Clear();
                        break;
                    }

                    // Passes the digit's index so a tie is recorded under that position; chr[0] is
                    // the digit, chr[1] its code set.
                    string chr = GetCharacter(charPixels, currentData.Length);
                    int charWidth = charPixels.Sum();

                    if (string.IsNullOrEmpty(chr))
                    {
                        pos = patternPos + GetBarPixelsNumber(vals, patternPos); //increment pixels and search again 
                        FirstPixelOfPattern.RemoveAt(FirstPixelOfPattern.Count - 1);
                        currentData.Clear();
                        VariableDigitsInfo.Clear();
                        CharsCodeSet.Clear();
                        break;
                    }

                    currentData.Append(chr[0]);
                    CharsCodeSet.Append(chr[1]);
                    barsAndSpacesCount += EanUpcCharLength;
                    pos += charWidth;

                    if (ShouldLookForFinalPattern(barsAndSpacesCount))
                    {
                        string res = CheckData(currentData.ToString(), CharsCodeSet.ToString());

                        // Tied positions are retried only after the direct read fails CheckData.
                        if (string.IsNullOrEmpty(res) && VariableDigitsInfo.Count > 0)
                            res = FixData(currentData);
                        

                        if (!string.IsNullOrEmpty(res))
                        {
                            // Six digits mean UPC-E, whose stop pattern differs and starts with a
                            // space.
                            bool isUpcE = (currentData.Length == 6);
                            int patternLength = isUpcE ? EanUpcAlgorithm.UpcEStopPattern.Length : EanUpcAlgorithm.FinderPattern.Length;
                            
                            // If the final guard is absent or unreadable here, the loop keeps
                            // reading digits for this candidate.
                            if (HasFinalPattern(isUpcE, vals, pos))
                            {
                                int[] temp = GetCharPixels(vals, pos, patternLength, isUpcE ? White : Black);
                                if (temp != null)
                                {
                                    int tempSum = temp.Sum();
                                    pos += tempSum;

                                    bool rightQuietZoneExists = true;
                                    // At the array's end the right quiet zone is taken as present.
                                    if (vals.Length > pos)
                                        rightQuietZoneExists = HasRightQuietZone(vals, pos, GetBarModulesWidth(charWidth, EanUpcCharDensityModules), EanUpcCharDensityModules);

                                    // The read is kept only with a right quiet zone; otherwise its
                                    // start pixel is withdrawn so FirstPixelOfPattern and
                                    // LastPixelOfPattern stay paired.
                                    if (rightQuietZoneExists)
                                    {
                                        result.Add(res);
                                        LastPixelOfPattern.Add(pos);                                                                           
                                    }
                                    else
                                        FirstPixelOfPattern.RemoveAt(FirstPixelOfPattern.Count - 1);

                                    //Start from beginning
                                    currentData.Clear();
                                    VariableDigitsInfo.Clear();
                                    CharsCodeSet.Clear();
                                    break;
                                }
                            }
                        }
                    }

                    if (ShouldLookForMiddlePattern(barsAndSpacesCount))
                    {
                        if (isFirstGroup)
                        {
                            // The middle guard must start exactly at pos and be followed by a bar;
                            // only then does reading switch to the right half.
                            if (HasMiddlePattern(vals, pos))
                            {
                                int[] temp = GetCharPixels(vals, pos, EanUpcAlgorithm.MiddlePattern.Length, White);
                                if (temp == null)
                                    return result;

                                int tempSum = temp.Sum();

                                if (vals.Length > pos + tempSum)
                                {
                                    if (vals[pos + tempSum] == Black)
                                    {
                                        pos += tempSum;
                                        isFirstGroup = false;
                                        barsAndSpacesCount += EanUpcAlgorithm.MiddlePattern.Length;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        internal override bool DoPatternsMatch(int[] charPixels, byte[] pattern)
        {
            return GetPatternVariance(charPixels, pattern, EanUpcModuleMaxIndividualVariance) < EanUpcCharMaxAvgVariance;
        }

        #endregion //Members

        #region PRotected Funcs

        protected abstract string CheckData(string data, string charCodeSets);

        /// <summary>
        /// Maps each code-set letter to parity: 'A' gives 0, any other letter 1; "ABBA" gives
        /// {0,1,1,0}.
        /// </summary>
        protected static byte[] GetParity(string codeSets)
        {
            byte[] parity = new byte[codeSets.Length];

            for (int i = 0; i < parity.Length; ++i)
            {
                parity[i] = codeSets[i] == 'A' ? (byte)0 : (byte)1;
            }

            return parity;
        }

        /// <summary>
        /// Distinct letters in order of first appearance: "AABABB" gives "AB", "BBA" gives "BA".
        /// </summary>
        protected static string GetCharsCodeSets(string codeSets)
        {
            string retVal = string.Empty;

            foreach (char ch in codeSets)
            {
                if (!retVal.Contains(ch))
                    retVal += ch;
            }

            return retVal;
        }

        protected abstract bool ShouldLookForFinalPattern(int barsAndSpacesCount);

        protected abstract bool ShouldLookForMiddlePattern(int barsAndSpacesCount);

        #endregion //PRotected Funcs

        #region Private Funcs

        /// <summary>
        /// Tries tied positions in dictionary order; each is tested alone and then combined with
        /// the alternatives of positions already tried, returning the first variant CheckData
        /// accepts.
        /// </summary>
        private string FixData(StringBuilder currentData)
        {
            string tempResult = string.Empty;
            List<int> previousPositions = new List<int>();

            foreach (int curPositon in VariableDigitsInfo.Keys)
            {
                tempResult = CheckPositionVariables(currentData, curPositon, previousPositions);

                if (!string.IsNullOrEmpty(tempResult))
                    break;

                previousPositions.Add(curPositon);
            }

            return tempResult;
        }

        private string CheckPositionVariables(StringBuilder currentData, int position, List<int> previousPositions)
        {
            StringBuilder tempCurrentData = new StringBuilder(currentData.ToString());
            StringBuilder tempCodeSet = new StringBuilder(CharsCodeSet.ToString());
            List<string> testDigits = VariableDigitsInfo[position];
            Dictionary<string, string> temp = new Dictionary<string, string>();
            
            string tempVal, tempCodeSets, potentialResult;

            foreach (string str in testDigits)
            {
                // Replace over a one-character range overwrites just that position, so each
                // candidate replaces the previous one in place.
                tempVal = tempCurrentData.Replace(tempCurrentData[position], str[0], position, 1).ToString();
                tempCodeSets = tempCodeSet.Replace(tempCodeSet[position], str[1], position, 1).ToString();

                potentialResult = CheckData(tempVal, tempCodeSets);

                if (!string.IsNullOrEmpty(potentialResult))
                    return potentialResult;
                
                if(!temp.Keys.Contains(tempVal))
                    temp.Add(tempVal, tempCodeSets);
            }

            // Extends every stored variant with each alternative at an earlier position; new
            // variants join temp so later positions combine with them, e.g. positions 2 and 5
            // yield all pairs.
            foreach (int pos in previousPositions)
            {
                // Iterates a copy because temp grows inside the loop.
                var tmpKeys = new Dictionary<string, string>(temp);
                foreach (string str in tmpKeys.Keys)
                {
                    StringBuilder codeSetVariant = new StringBuilder(tmpKeys[str]);
                    StringBuilder dataVariant = new StringBuilder(str);

                    List<string> testDigitsForPos = VariableDigitsInfo[pos];

                    foreach (string strDigit in testDigitsForPos)
                    {
                        tempVal = dataVariant.Replace(dataVariant[pos], strDigit[0], pos, 1).ToString();
                        tempCodeSets = codeSetVariant.Replace(codeSetVariant[pos], strDigit[1], pos, 1).ToString();
                        
                        potentialResult = CheckData(tempVal, tempCodeSets);

                        if (!string.IsNullOrEmpty(potentialResult))
                            return potentialResult;

                        if (!temp.Keys.Contains(tempVal))
                            temp.Add(tempVal, tempCodeSets);
                    }
                }
            }

            return string.Empty;
        }

        private static string GetCharacter(int[] charPixels, int position)
        {
            // Starting the minimum at the acceptance limit means only patterns below 107 can
            // match; none gives an empty string.
            int minAvgVariance = EanUpcCharMaxAvgVariance;
            string result = string.Empty;
            int tmpAvgVariance;

            foreach (byte[] pattern in UpcCharsPatterns.Keys)
            {
                tmpAvgVariance = GetPatternVariance(charPixels, pattern, EanUpcModuleMaxIndividualVariance);
                if (tmpAvgVariance < minAvgVariance)
                {
                    minAvgVariance = tmpAvgVariance;
                    result = UpcCharsPatterns[pattern];
                }
                    //A character could have a fall match for both A and B patterns considering variance avg
                else if (result != string.Empty && tmpAvgVariance == minAvgVariance)
                {
                    //if matching position already exist in dictionary, check if current variance and result variance are equal. 
                    //if not clean the dictionary and add the digit with lowest variance. 
                    if (VariableDigitsInfo.Keys.Contains(position))
                    {
                        // If the stored tie at this position scored worse than the new best, the
                        // whole dictionary is cleared before the new tie is added.
                        string storedCandidate = VariableDigitsInfo[position][0];
                        byte[] storedPattern = storedCandidate[1] == 'A' ? EanUpcAlgorithm.UpcChars[storedCandidate[0]] : ReverseByteArray(EanUpcAlgorithm.UpcChars[storedCandidate[0]]);
                        int storedVariance = GetPatternVariance(charPixels, storedPattern, EanUpcModuleMaxIndividualVariance);
                        if (storedVariance > minAvgVariance)
                            VariableDigitsInfo.Clear();
                    }

                    List<string> tmpList = VariableDigitsInfo.Keys.Contains(position) ? VariableDigitsInfo[position] : new List<string>();
                    tmpList.Add(UpcCharsPatterns[pattern]);

                    if (!VariableDigitsInfo.Keys.Contains(position))
                        VariableDigitsInfo.Add(position, tmpList);
                        
                }
            }

            return result;
        }

        private bool HasFinalPattern(bool isUpcE, byte[] vals, int curPos)
        {
            // The guard must begin exactly at curPos; a match further along is rejected.
            int posStartFindFinderPatt = FindPattern(vals, curPos, isUpcE ? EanUpcAlgorithm.UpcEStopPattern : EanUpcAlgorithm.FinderPattern, isUpcE ? White : Black);
            return posStartFindFinderPatt == curPos;
        }

        private bool HasMiddlePattern(byte[] vals, int curPos)
        {
            int posMiddlePattern = FindPattern(vals, curPos, EanUpcAlgorithm.MiddlePattern, White);
            return posMiddlePattern == curPos;
        }

        #endregion //Private Funcs
    }
}
