/*
 * Implements the spreadsheet function complex and the nested ComplexNumber type that the
 * im-functions parse their arguments into. TryParseComplexNumber turns text into a real part, an
 * imaginary part and an "i" or "j" suffix by splitting the text at its signs into at most two
 * pieces. The operators and math methods return new instances built from those parts, several of
 * them through the modulus and angle, and ToString turns an instance back into text through
 * Complex. Validity combines a flag set at construction with a check that both parts are finite.
 * Binary operators on numbers with different suffixes return one shared invalid instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Synetors.Calculations.Engine
{
    /// <summary>
    /// Spreadsheet function "complex", taking two or three arguments: a real part, an imaginary
    /// part and an optional suffix. Its result is the formatted text of the number, not a numeric
    /// value.
    /// </summary>
    internal class UltraCalcFunctionComplex : BuiltInFunctionBase
    {
        #region Overrides

        /// <summary>
        /// Arguments come off the stack last first, so the suffix, when present, is read first,
        /// then the imaginary part, then the real part. For example, complex(3,-1) returns "3-i"
        /// and complex(0,2,"j") returns "2j".
        /// </summary>
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            string suffix;

            // A third argument is on top of the stack; with only two arguments the suffix defaults
            // to "i".
            if (argumentCount == 3)
            {
                suffix = numberStack.Pop().ToString();
            }
            else
            {
                suffix = "i";
            }

            // The comparison is case-sensitive, so "I", "J" or any other text gives #VALUE before
            // either numeric argument is popped.
            if (string.Compare(suffix, "i", false) != 0 && string.Compare(suffix, "j", false) != 0)
            {
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
            }

            // The second argument, the imaginary part, is popped before the first; an error value
            // in either one is returned as an error.
            CalculationValue argument = numberStack.Pop();
            if (argument.IsError)
            {
                return new CalculationValue(argument.ToErrorValue());
            }

            double imaginaryNumber = argument.ToDouble();
            
            argument = numberStack.Pop();
            if (argument.IsError)
            {
                return new CalculationValue(argument.ToErrorValue());
            }

            // When either part is not finite, ComplexNumber.ToString produces the text "#NUM"
            // rather than digits.
            return new CalculationValue(new UltraCalcFunctionComplex.ComplexNumber(argument.ToDouble(), imaginaryNumber, suffix).ToString());
        }

        public override string Name
        {
            get { return "complex"; }
        }

        public override int MinArgs
        {
            get { return 2; }
        }

        public override int MaxArgs
        {
            get { return 3; }
        }

        #endregion Overrides

        #region ComplexNumber

        /// <summary>
        /// Holds one complex number as two doubles plus its suffix. Arithmetic never mutates an
        /// operand; each operation builds its result as a separate object.
        /// </summary>
        internal class ComplexNumber
        {
            private static char[] signs = new char[] { '+', '-' };

            /// <summary>
            /// Log10 of e
            /// </summary>
            private static readonly double log10Multiplier = Math.Log10(Math.E);

            /// <summary>
            /// Log2 of e
            /// </summary>
            private static readonly double log2Multiplier = Math.Log(Math.E, 2);

            /// <summary>
            /// Backing field for InvalidComplexNumber, created on first use and then returned to
            /// every caller.
            /// </summary>
            private static ComplexNumber invalidComplexNumber;

            private double realNumber;
            private double imaginaryNumber;
            private string suffix;
            /// <summary>
            /// Records only the outcome of parsing or construction; IsValid additionally rejects
            /// NaN and infinite parts.
            /// </summary>
            private bool isValid;

            #region Constructor

            /// <summary>
            /// Marks the number valid, so a result built here is rejected only when one of its
            /// parts is NaN or infinite.
            /// </summary>
            internal ComplexNumber(double realNumber, double imaginaryNumber, string suffix)
                : this(realNumber, imaginaryNumber, suffix, true)
            {
            }

            /// <summary>
            /// The out arguments write straight into the fields, so after a failed parse the fields
            /// hold whatever TryParseComplexNumber assigned, for example 0, 0 and "i" for text with
            /// too many pieces.
            /// </summary>
            internal ComplexNumber(CultureInfo culture, string complexNumber)
            {
                this.isValid = TryParseComplexNumber(culture, complexNumber, out this.realNumber, out this.imaginaryNumber, out this.suffix);
            }

            /// <summary>
            /// This is the only constructor that can set isValid to false, and InvalidComplexNumber
            /// relies on it for that.
            /// </summary>
            private ComplexNumber(double realNumber, double imaginaryNumber, string suffix, bool isValid)
            {
                this.realNumber = realNumber;
                this.imaginaryNumber = imaginaryNumber;
                this.suffix = suffix;
                this.isValid = isValid;
            }

            #endregion Constructor

            #region Properties

            public double RealNumber
            {
                get { return this.realNumber; }
                set { this.realNumber = value; }
            }

            public double ImaginaryNumber
            {
                get { return this.imaginaryNumber; }
                set { this.imaginaryNumber = value; }
            }

            public string Suffix
            {
                get { return this.suffix; }
                set 
                {
                    // The check is case-sensitive and applies only through this setter; the
                    // constructors store their suffix without checking it.
                    if (value != "i" && value != "j")
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    this.suffix = value; 
                }
            }

            /// <summary>
            /// Gets whether this object is a vald <see cref="ComplexNumber"/>
            /// </summary>
            public bool IsValid
            {
                get 
                {
                    // Results of division by zero, the logarithm of zero, or overflow in exp, cosh
                    // or sinh become NaN or infinite. They are caught here, not by the methods
                    // that produce them.
                    if ( double.IsInfinity( this.RealNumber ) || double.IsNaN( this.RealNumber ) )
                    {
                        return false;
                    }

                    if ( double.IsInfinity( this.ImaginaryNumber ) || double.IsNaN( this.ImaginaryNumber ) )
                    {
                        return false;
                    }
 	
                    return this.isValid; 
                }
            }

            #endregion Properties

            #region Operators

            /// <summary>
            /// Multiplies by the divisor's conjugate and divides by its squared modulus. For
            /// example, (1+2i)/(3+4i) gives a squared modulus of 25, a real part of (3+8)/25 = 0.44
            /// and an imaginary part of (6-4)/25 = 0.08.
            /// </summary>
            public static ComplexNumber operator /(ComplexNumber dividend, ComplexNumber divisor)
            {
                // Operands with different suffixes are not combined; the shared invalid instance
                // comes back instead, and callers see it as #NUM.
                if (string.Compare(divisor.Suffix, dividend.Suffix) != 0)
                {
                    return InvalidComplexNumber;
                }

                // modulus
                double divisorModulus =  Math.Pow(divisor.RealNumber, 2) + Math.Pow(divisor.ImaginaryNumber, 2);

                // divisorModulus is the squared modulus, with no square root taken. For the
                // divisor 0+0i both numerators are divided by 0, which gives NaN, so IsValid
                // rejects the result.
                double realPart      =  ((dividend.RealNumber * divisor.RealNumber) + (dividend.ImaginaryNumber * divisor.ImaginaryNumber)) / divisorModulus;
                double imaginaryPart =  ((dividend.ImaginaryNumber * divisor.RealNumber) - (dividend.RealNumber * divisor.ImaginaryNumber)) / divisorModulus;

                return new ComplexNumber(realPart, imaginaryPart, dividend.Suffix);
            }

            /// <summary>
            /// (a+bi)(c+di) = (ac-bd) + (ad+bc)i. For example, (1+2i)(3+4i) = (3-8) + (4+6)i =
            /// -5+10i.
            /// </summary>
            public static ComplexNumber operator *(ComplexNumber complexNumber1, ComplexNumber complexNumber2)
            {
                if (string.Compare(complexNumber1.Suffix, complexNumber2.Suffix) != 0)
                {
                    return InvalidComplexNumber;
                }

                double realPart      = (complexNumber1.RealNumber * complexNumber2.RealNumber) - (complexNumber1.ImaginaryNumber * complexNumber2.ImaginaryNumber);
                double imaginaryPart = (complexNumber1.RealNumber * complexNumber2.ImaginaryNumber) + (complexNumber1.ImaginaryNumber * complexNumber2.RealNumber);

                return new ComplexNumber(realPart, imaginaryPart, complexNumber1.Suffix);
            }

            /// <summary>
            /// Scales both parts by a real factor and keeps the suffix; there is no second suffix
            /// to compare, so it cannot return the invalid instance. Log10 and Log2 use it.
            /// </summary>
            public static ComplexNumber operator *(ComplexNumber complexNumber1, double d)
            {
                string suffix = complexNumber1.Suffix;
                double realNumber = complexNumber1.RealNumber * d;
                double imaginaryNumber = complexNumber1.ImaginaryNumber * d;

                return new ComplexNumber(realNumber, imaginaryNumber, suffix);
            }

            /// <summary>
            /// Adds the two parts separately, provided both operands share a suffix.
            /// </summary>
            public static ComplexNumber operator +(ComplexNumber complexNumber1, ComplexNumber complexNumber2)
            {
                if (string.Compare(complexNumber1.Suffix, complexNumber2.Suffix) != 0)
                {
                    return InvalidComplexNumber;
                }

                double realPart = complexNumber1.RealNumber + complexNumber2.RealNumber;
                double imaginaryPart = complexNumber1.ImaginaryNumber + complexNumber2.ImaginaryNumber;

                return new ComplexNumber(realPart, imaginaryPart, complexNumber1.Suffix);
            }

            /// <summary>
            /// Subtracts the second operand from the first, part by part, so swapping the operands
            /// negates the result.
            /// </summary>
            public static ComplexNumber operator -(ComplexNumber complexNumber1, ComplexNumber complexNumber2)
            {
                if (string.Compare(complexNumber1.Suffix, complexNumber2.Suffix) != 0)
                {
                    return InvalidComplexNumber;
                }

                double realPart      = complexNumber1.RealNumber - complexNumber2.RealNumber;
                double imaginaryPart = complexNumber1.ImaginaryNumber - complexNumber2.ImaginaryNumber;

                return new ComplexNumber(realPart, imaginaryPart, complexNumber1.Suffix);
            }

            #endregion Operators

            #region Methods

            #region ToString

            /// <summary>
            /// Returns a <see cref="System.String"/> 
            /// that represents the current <see cref="System.Object"/>.
            /// </summary>
            /// <remarks>
            /// This method will format the complex number in the form of a+bj or a+bi.
            /// </remarks>
            /// <returns/>
            public override string ToString()
            {
                // An invalid or non-finite number becomes the literal text "#NUM", not an error
                // value.
                if (this.IsValid == false)
                {
                    return "#NUM";
                }

                return Complex(this.RealNumber, this.ImaginaryNumber, this.Suffix);
            }

            #endregion ToString

            #region Abs

            //=ABS(inumber)  This Function calculates the absolute value of the given complex number
            internal double Abs()
            {
                // This is the modulus sqrt(a²+b²); for example, 3+4i gives 5. Hypotenuse computes
                // the same value.
                return Math.Sqrt(Math.Pow(this.RealNumber, 2) + Math.Pow(this.ImaginaryNumber, 2));
            }

            #endregion Abs

            #region Argument

            //=IMARGUMENT(inumber)  This Function returns the argument of a complex number
            internal double Argument()
            {
                // 0+0i has no defined angle, so this method throws DivideByZeroException, whereas
                // Theta returns 0 for the same input.
                if (ImaginaryNumber == 0 && RealNumber == 0)
                {
                    throw new DivideByZeroException();
                }

                // Atan2 gives angles in (-π, π]: -1 gives π, and 0-1i gives -π/2.
                return Math.Atan2(ImaginaryNumber, RealNumber);
            }

            #endregion Argument
            
            #region Conjugate

            // =IMCONJUGATE(inumber) - This function returns the complex conjugate of the given complex number
            internal ComplexNumber Conjugate()
            {
                // Negates only the imaginary part, so 3+4i becomes 3-4i; the original number is
                // not changed.
                return new ComplexNumber(this.realNumber, -this.imaginaryNumber, this.suffix);
            }

            #endregion Conjugate

            #region Cos

            // =IMCOS(inumber)  This Function calculates the cosine of the complex number
            internal ComplexNumber Cos()
            {
                // Computes cos(a+bi) = cos a·cosh b - i·sin a·sinh b. A large |b| drives cosh and
                // sinh to infinity, which IsValid then rejects.
                double realNumber = Math.Cos(this.RealNumber) * Math.Cosh(this.ImaginaryNumber);
                double imaginaryNumber = -(Math.Sin(this.RealNumber) * Math.Sinh(this.ImaginaryNumber));

                return new ComplexNumber(realNumber, imaginaryNumber, this.Suffix);
            }

            #endregion Cos

            #region Exponential

            //=IMEXP(inumber) This function calculates the exponential of the given complex number
            internal ComplexNumber Exponential()
            {
                // Computes e^(a+bi) = e^a·(cos b + i·sin b). For 0+πi this gives -1 with an
                // imaginary residue of about 1.2e-16, and a large real part overflows e^a to
                // infinity.
                double e = Math.Pow(Math.E, this.RealNumber);
                double realNumber = Math.Cos(this.ImaginaryNumber) * e;
                double imaginaryNumber = Math.Sin(this.ImaginaryNumber) * e;

                return new ComplexNumber(realNumber, imaginaryNumber, this.Suffix);
            }

            #endregion Exponential

            #region Hypotenuse

            /// <summary>
            /// Computes the modulus, the same value as Abs; LN, Power and Sqrt use it as the radius
            /// of the polar form.
            /// </summary>
            internal double Hypotenuse()
            {
                double pow1 = Math.Pow(this.RealNumber, 2);
                double pow2 = Math.Pow(this.ImaginaryNumber, 2);

                return Math.Sqrt(pow1 + pow2);
            }

            #endregion Hypotenuse

            #region LN

            /// <summary>
            /// Computes ln z = ln|z| + i·θ with θ in (-π, π]. For example, -1 gives 0+πi, while 0
            /// gives ln 0 = -Infinity, which makes the result invalid.
            /// </summary>
            internal ComplexNumber LN()
            {
                double lnReal = Math.Log(this.Hypotenuse());
                double lnImaginary = this.Theta();

                return new ComplexNumber(lnReal, lnImaginary, this.Suffix);
            }

            #endregion LN

            #region Log10

            //=IMLOG10(inumber) - This function calculates the logarithm function with base 10 of the given complex number
            internal ComplexNumber Log10()
            {
                // Uses log10 z = ln z · log10(e) and scales both parts. For 10, ln 10 ≈ 2.302585
                // times 0.434294 gives about 1.
                return this.LN() * log10Multiplier;
            }

            #endregion Log10

            #region Log2

            // =IMLOG2(inumber) - This function calculates the logarithm function with base 2 of the given complex num
            internal ComplexNumber Log2()
            {
                // The multiplier is log2(e) = 1/ln 2 ≈ 1.4427, so for 8, ln 8 ≈ 2.0794 times
                // 1.4427 gives about 3.
                return LN() * log2Multiplier;
            }

            #endregion Log2

            #region Power

            //=IMPOWER(inumber,number)  This Function calculates a complex number raised to a power      
            internal ComplexNumber Power(double power)
            {
                // modulus
                double modulus = Hypotenuse();
                // Works in polar form: raises the radius to the power and multiplies the angle by
                // it. For 0 the angle is 0, so a negative power gives an infinite radius times sin
                // 0 = 0, which is NaN and therefore invalid.
                double theta = Theta();

                // raise modulus and theta to a specified power
                double modulusPower = Math.Pow(modulus, power);
                // For example, i² has r = 1 and θ = π/2, which gives cos π = -1 and sin π ≈
                // 1.2e-16 rather than exactly 0.
                double thetaPower = theta * power;

                // now reform a complex object
                double realNumber = modulusPower * Math.Cos(thetaPower);
                double imaginaryNumber = modulusPower * Math.Sin(thetaPower);

                return new ComplexNumber(realNumber, imaginaryNumber, this.Suffix);
            }

            #endregion Power

            #region Sin

            //=IMSIN(inumber)  This Function calculates the sine of the complex number
            internal ComplexNumber Sin()
            {
                // Computes sin(a+bi) = sin a·cosh b + i·cos a·sinh b.
                double realNumber = Math.Sin(this.RealNumber) * Math.Cosh(this.ImaginaryNumber);
                double imaginaryNumber = Math.Cos(this.RealNumber) * Math.Sinh(this.ImaginaryNumber);

                return new ComplexNumber(realNumber, imaginaryNumber, this.Suffix);
            }

            #endregion Sin

            #region Sqrt

            // =IMSQRT(inumber)  This Function calculates the square root of the given complex number
            internal ComplexNumber Sqrt()
            {
                // modulus
                double modulus = this.Hypotenuse();
                // This is the principal root: halving θ from (-π, π] gives an angle in (-π/2,
                // π/2], so the real part is never negative. For -4, r = 4 and θ = π, which gives
                // 2·(cos π/2 + i·sin π/2), about 1.2e-16 + 2i.
                double theta = this.Theta();

                // raise modulus square root
                double modulusSqrt = Math.Sqrt(modulus);

                // divide by a scalar
                double thetaSqrt = theta / 2;

                // now reform a complex object
                double realNumber = modulusSqrt * Math.Cos(thetaSqrt);
                double imaginaryNumber = modulusSqrt * Math.Sin(thetaSqrt);

                return new ComplexNumber(realNumber, imaginaryNumber, this.Suffix);
            }

            #endregion Sqrt

            #region Theta

            // =IMARGUMENT(inumber)  This Function returns the argument of a complex number
            internal double Theta()
            {
                // Unlike Argument, this method has no zero check, and Atan2(0, 0) returns 0.
                return Math.Atan2(this.ImaginaryNumber, this.RealNumber);
            }

            #endregion Theta

            #region TryParseComplexNumber

            /// <summary>
            /// Attempt to parse the complex number from the <paramref name="complexNumber"/>
            /// </summary>
            /// <param name="complexNumber"></param>
            /// <param name="realNumber"></param>
            /// <param name="imaginaryNumber"></param>
            /// <param name="suffix"></param>
            /// <returns></returns>
            internal static bool TryParseComplexNumber(CultureInfo culture, string complexNumber, out double realNumber, out double imaginaryNumber, out string suffix)
            {
                // Spaces are removed first, so "3 + 4i" parses like "3+4i"; a null string throws
                // here.
                complexNumber = complexNumber.Replace(" ", "");

                string[] splitNumbers = SplitComplexNumber(complexNumber);
                int length = splitNumbers.Length;

                // Empty text gives zero pieces and text such as "1+2+3i" gives three; both are
                // rejected with 0, 0 and "i" as outputs.
                if (length > 2 || length <= 0)
                {
                    realNumber      = 0;
                    imaginaryNumber = 0;
                    suffix = "i";

                    return false;
                }

                // A single piece is tried as an imaginary number first and then as a real one. "5"
                // becomes real 5 with suffix "i", set by TryParseImaginaryNumber even though that
                // call fails, and "-2.5j" becomes 0-2.5j.
                if (length == 1)
                {
                    if ( TryParseImaginaryNumber(culture, complexNumber, out imaginaryNumber, out suffix) )
                    {
                        realNumber = 0;
                    }
                    else
                    {
                        imaginaryNumber = 0;

                        if (false == MathUtilities.DoubleTryParse( complexNumber, culture, out realNumber ))
                        {
                            return false;
                        }
                    }

                    return true;
                }

                // With two pieces the first must be real and the second imaginary, so "4i+3" fails
                // because "4i" does not parse as a real number.
                string realNumberString      = splitNumbers[0];
                string imaginaryNumberString = splitNumbers[1];

                if (MathUtilities.DoubleTryParse(realNumberString, culture, out realNumber) == false)
                {
                    imaginaryNumber = 0;
                    suffix = "i";

                    return false;
                }

                // The suffix comes from the imaginary piece, and on failure it keeps the value set
                // there.
                if (TryParseImaginaryNumber(culture, imaginaryNumberString, out imaginaryNumber, out suffix) == false)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Attempt to parse an imaginary number from a string
            /// </summary>
            private static bool TryParseImaginaryNumber(CultureInfo culture, string imaginaryNumberString, out double imaginaryNumber, out string suffix)
            {
                // The suffix is chosen before any check so that every exit path has one; "j" wins
                // when present. The test is case-sensitive, so "I" counts as neither letter.
                suffix = imaginaryNumberString.Contains("j") ? "j" : "i";

                if (false == imaginaryNumberString.Contains("i") &&
                    false == imaginaryNumberString.Contains("j"))
                {
                    imaginaryNumber = 0;
                    return false;
                }

                // A bare suffix stands for a coefficient of ±1, which matches how Complex writes
                // 1, so text such as "3-i" produced by ToString parses back.
                switch (imaginaryNumberString)
                {
                    case "i":
                    case "j":
                    case "+i":
                    case "+j":
                        {
                            imaginaryNumber = 1;
                            return true;
                        }

                    case "-i":
                    case "-j":
                        {
                            imaginaryNumber = -1;
                            return true;
                        }

                    default:
                        {
                            // The suffix letters are stripped and the rest is parsed with the
                            // culture, so "+4.5i" becomes "+4.5" and then 4.5.
                            imaginaryNumberString = imaginaryNumberString.Replace("i", string.Empty);
                            imaginaryNumberString = imaginaryNumberString.Replace("j", string.Empty);

                            return MathUtilities.DoubleTryParse(imaginaryNumberString, culture, out imaginaryNumber);
                        }
                }
            }

            /// <summary>
            /// Split the complex number string into an array containing the real and imaginary parts.
            /// </summary>
            private static string[] SplitComplexNumber(string complexNumber)
            {
                // Empty text yields no pieces, and the caller rejects it for that reason.
                if (complexNumber.Length == 0)
                {
                    return new string[0];
                }

                List<string> strings = new List<string>(1);
                // Index 0 always starts the first piece, so a leading sign stays attached to it:
                // "-3-4j" splits into "-3" and "-4j".
                string       currentNumber = complexNumber.Substring(0, 1);
                char[]       array = complexNumber.ToCharArray();

                // Each later + or - starts a new piece unless it follows an e or E, which keeps
                // exponents such as "1.5E-03+2i" in one piece.
                for (int i = 1; i < array.Length; i++)
                {
                    char ch = array[i];

                    if ((ch == '-') || (ch == '+'))
                    {
                        // This prevents splitting a number like "-3.0163534946016E-03"
                        if (array[i - 1].ToString().ToLower() != "e")
                        {
                            strings.Add(currentNumber);
                            currentNumber = string.Empty;
                        }
                    }

                    // The character is appended after any split, so a sign becomes the first
                    // character of the new piece.
                    currentNumber += ch.ToString();
                }

                // The last piece is added after the loop; "3+4i" yields "3" and "+4i".
                strings.Add(currentNumber);

                return strings.ToArray();
            }

            #endregion TryParseComplexNumber

            #region Complex

            /// <summary>
            /// This function returns a string in the format x+yi or yi, or the number x if its complex part is zero.
            /// </summary>
            /// <param name="realNumber"></param>
            /// <param name="imaginaryNumber"></param>
            /// <param name="suffix"></param>
            /// <returns></returns>
            internal static string Complex(double realNumber, double imaginaryNumber, string suffix)
            {
                 // Both parts are rounded by MathUtilities.RoundToExcelDisplayValue first, so the
                 // zero tests and the formatting below see the rounded values.
                 realNumber      = MathUtilities.RoundToExcelDisplayValue(realNumber);
                 imaginaryNumber = MathUtilities.RoundToExcelDisplayValue(imaginaryNumber);

                string result;

                // A zero number prints as "0" with no suffix.
                if (realNumber == 0 && imaginaryNumber == 0)
                {
                    result = "0";
                }
                else if (realNumber != 0 && imaginaryNumber == 0)
                {
                    // A purely real number prints without a suffix: 5+0i gives "5". The "G" format
                    // uses the current culture.
                    result = realNumber.ToString("G");
                }
                else
                {
                    // A negative imaginary part gets "-" and a positive one gets "+"; zero is
                    // already handled above.
                    string sign = imaginaryNumber > 0 ? "+" : "-";

                    string realPart;

                    if (realNumber != 0)
                    {
                        realPart = realNumber.ToString("G");
                    }
                    else
                    {
                        // With no real part, a leading "+" is dropped, so 0+2i gives "2i" while
                        // 0-2i keeps its sign as "-2i".
                        realPart = string.Empty;
                        if (sign == "+")
                        {
                            sign = string.Empty;
                        }
                    }

                    // The sign is already chosen, so only the magnitude is printed. A magnitude of
                    // 1 prints as the sign alone: 3-1i gives "3-i" and 0+1i gives "i".
                    imaginaryNumber = Math.Abs(imaginaryNumber);

                    string imaginaryPart = string.Format("{0}{1}", sign, imaginaryNumber == 1 ? string.Empty : imaginaryNumber.ToString("G"));

                    result = string.Format("{0}{1}{2}", realPart, imaginaryPart, suffix);
                }

                return result;
            }

            #endregion Complex

            #endregion Methods

            #region Static Properties

            /// <summary>
            /// Created once with zero parts, suffix "i" and the invalid flag, then shared. Changing
            /// its properties through the setters would change what every later suffix mismatch
            /// returns.
            /// </summary>
            public static ComplexNumber InvalidComplexNumber
            {
                get
                {
                    if (ComplexNumber.invalidComplexNumber == null)
                    {
                        ComplexNumber.invalidComplexNumber = new ComplexNumber(0, 0, "i", false);
                    }

                    return ComplexNumber.invalidComplexNumber;
                }
            }

            #endregion Static Properties
        }

        #endregion ComplexNumber
    }
}
