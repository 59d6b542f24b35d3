/*
 * Holds number-formatting options as plain fields behind properties, each setter storing the value
 * and then calling the inherited MarkDirty with the property's C# name. The class derives from
 * FormatSpecifierDescription, so its instances can go into the FormatSpecifierDescription arrays
 * that PieChartBaseDescription exposes for its label and legend formats. No value is checked,
 * converted or defaulted, so strings start null, the bool starts false and the ints start at 0.
 * The ClientName attribute on each property carries a camelCase name, while MarkDirty receives the
 * PascalCase name.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Number formatting options, stored as they are and forwarded; the properties are those
    /// NumberFormatSpecifierDescriptionMetadata lists, and the "__marshalByValue" fields below use
    /// the alias "NumberFormatSpecifier", as the date-time specifier does.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class NumberFormatSpecifierDescription : FormatSpecifierDescription
    {
        /// <summary>
        /// Private and static, so the class has one value rather than one per instance. It is set
        /// to true when the type is initialized, and nothing in this class changes it afterwards.
        /// </summary>
        [DontObfuscate()]
        private static bool __marshalByValue = true;

        /// <summary>
        /// Holds the same text that the Type override returns, so the alias and the reported type
        /// name match.
        /// </summary>
        [DontObfuscate()]
        private static string __marshalByValueAlias = "NumberFormatSpecifier";

        /// <summary>
        /// Overrides the base member with a fixed string. The getter reads no instance state, so it
        /// returns the same value for every instance, even before any option is set.
        /// </summary>
        public override string Type
        {
            get { return "NumberFormatSpecifier"; }
        }

        /// <summary>
        /// Chains to the parameterless base constructor and sets nothing itself, so every option
        /// keeps its type's default until a setter runs.
        /// </summary>
        public NumberFormatSpecifierDescription() : base()
        {
        }

        /// <summary>
        /// Every property below follows one pattern. The setter writes the backing field first and
        /// then calls MarkDirty with the literal property name. There is no equality check, so
        /// assigning the value already held still calls MarkDirty. Because the field is written
        /// first, the new value stays stored even if MarkDirty throws.
        /// </summary>
        private string _locale;
        /// <summary>
        /// The ClientName text and the MarkDirty argument are separate string literals, not derived
        /// from the property name. Renaming the property changes neither of them, so both have to
        /// be edited by hand.
        /// </summary>
        [ClientName("locale")]
        public string Locale
        {
            get { return _locale; }
            set
            {
                _locale = value;
                MarkDirty("Locale");
            }
        }

        private string _compactDisplay;
        [ClientName("compactDisplay")]
        public string CompactDisplay
        {
            get { return _compactDisplay; }
            set
            {
                _compactDisplay = value;
                MarkDirty("CompactDisplay");
            }
        }

        private string _currency;
        [ClientName("currency")]
        public string Currency
        {
            get { return _currency; }
            set
            {
                _currency = value;
                MarkDirty("Currency");
            }
        }

        private string _currencyDisplay;
        [ClientName("currencyDisplay")]
        public string CurrencyDisplay
        {
            get { return _currencyDisplay; }
            set
            {
                _currencyDisplay = value;
                MarkDirty("CurrencyDisplay");
            }
        }

        private string _currencySign;
        [ClientName("currencySign")]
        public string CurrencySign
        {
            get { return _currencySign; }
            set
            {
                _currencySign = value;
                MarkDirty("CurrencySign");
            }
        }

        private string _currencyCode;
        [ClientName("currencyCode")]
        public string CurrencyCode
        {
            get { return _currencyCode; }
            set
            {
                _currencyCode = value;
                MarkDirty("CurrencyCode");
            }
        }

        private string _localeMatcher;
        [ClientName("localeMatcher")]
        public string LocaleMatcher
        {
            get { return _localeMatcher; }
            set
            {
                _localeMatcher = value;
                MarkDirty("LocaleMatcher");
            }
        }

        private string _notation;
        [ClientName("notation")]
        public string Notation
        {
            get { return _notation; }
            set
            {
                _notation = value;
                MarkDirty("Notation");
            }
        }

        private string _numberingSystem;
        [ClientName("numberingSystem")]
        public string NumberingSystem
        {
            get { return _numberingSystem; }
            set
            {
                _numberingSystem = value;
                MarkDirty("NumberingSystem");
            }
        }

        private string _signDisplay;
        [ClientName("signDisplay")]
        public string SignDisplay
        {
            get { return _signDisplay; }
            set
            {
                _signDisplay = value;
                MarkDirty("SignDisplay");
            }
        }

        private string _style;
        [ClientName("style")]
        public string Style
        {
            get { return _style; }
            set
            {
                _style = value;
                MarkDirty("Style");
            }
        }

        private string _unit;
        [ClientName("unit")]
        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                MarkDirty("Unit");
            }
        }

        private string _unitDisplay;
        [ClientName("unitDisplay")]
        public string UnitDisplay
        {
            get { return _unitDisplay; }
            set
            {
                _unitDisplay = value;
                MarkDirty("UnitDisplay");
            }
        }

        /// <summary>
        /// A bool field starts false, so an instance whose UseGrouping was never assigned reads
        /// false, and the getter cannot tell that apart from an explicit false.
        /// </summary>
        private bool _useGrouping;
        [ClientName("useGrouping")]
        public bool UseGrouping
        {
            get { return _useGrouping; }
            set
            {
                _useGrouping = value;
                MarkDirty("UseGrouping");
            }
        }

        /// <summary>
        /// The digit counts take any int, including zero and negatives. The getter returns whatever
        /// was stored, and a count that was never set reads 0.
        /// </summary>
        private int _minimumIntegerDigits;
        [ClientName("minimumIntegerDigits")]
        public int MinimumIntegerDigits
        {
            get { return _minimumIntegerDigits; }
            set
            {
                _minimumIntegerDigits = value;
                MarkDirty("MinimumIntegerDigits");
            }
        }

        private int _minimumFractionDigits;
        [ClientName("minimumFractionDigits")]
        public int MinimumFractionDigits
        {
            get { return _minimumFractionDigits; }
            set
            {
                _minimumFractionDigits = value;
                MarkDirty("MinimumFractionDigits");
            }
        }

        /// <summary>
        /// No relation between minimum and maximum is enforced: setting MinimumFractionDigits to 4
        /// and MaximumFractionDigits to 2 stores both values unchanged.
        /// </summary>
        private int _maximumFractionDigits;
        [ClientName("maximumFractionDigits")]
        public int MaximumFractionDigits
        {
            get { return _maximumFractionDigits; }
            set
            {
                _maximumFractionDigits = value;
                MarkDirty("MaximumFractionDigits");
            }
        }

        private int _minimumSignificantDigits;
        [ClientName("minimumSignificantDigits")]
        public int MinimumSignificantDigits
        {
            get { return _minimumSignificantDigits; }
            set
            {
                _minimumSignificantDigits = value;
                MarkDirty("MinimumSignificantDigits");
            }
        }

        /// <summary>
        /// As with the fraction digits, MinimumSignificantDigits and MaximumSignificantDigits are
        /// stored independently. For example, 5 and 3 are kept exactly as given.
        /// </summary>
        private int _maximumSignificantDigits;
        [ClientName("maximumSignificantDigits")]
        public int MaximumSignificantDigits
        {
            get { return _maximumSignificantDigits; }
            set
            {
                _maximumSignificantDigits = value;
                MarkDirty("MaximumSignificantDigits");
            }
        }
    }
}
