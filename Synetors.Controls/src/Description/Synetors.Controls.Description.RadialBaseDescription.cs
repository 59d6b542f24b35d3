/*
 * Holds the shared settings of radial series descriptions. These cover label precisions and
 * separator, label modes, format strings with their FormatSpecifierDescription arrays for main,
 * legend and others labels, and the others-category brush and outline. They also include
 * custom-style and transition flags, axis references, clipping and assigning-style references. The
 * class is abstract, so only subclasses are created. Each getter returns its backing field, and
 * each setter stores the new value and calls MarkDirty with the C# property name. There is no
 * equality or range check, so assigning the same value twice makes two calls.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public abstract class RadialBaseDescription : MarkerSeriesDescription
    {
        /// <summary>
        /// Both precisions default to 0 until set, and any int, negative included, is kept as
        /// given.
        /// </summary>
        private int _autoCalloutLabelPrecision;
        private int _autoCalloutPercentagePrecision;
        /// <summary>
        /// String settings start null, and assigning null again through a setter restores that
        /// state and still calls MarkDirty.
        /// </summary>
        private string _autoCalloutLabelValueSeparator = null;
        private string _legendRadialLabelMode = null;
        private string _categoryCollisionMode = null;
        private string _autoCalloutRadialLabelMode = null;
        private string _autoCalloutOthersLabelFormat = null;
        /// <summary>
        /// Specifier arrays are kept by reference. Editing their elements after assignment changes
        /// what the getter returns without a MarkDirty call; only assigning an array through the
        /// setter is reported.
        /// </summary>
        private FormatSpecifierDescription[] _autoCalloutOthersLabelFormatSpecifiers = null;
        private string _proportionalRadialLabelFormat = null;
        private FormatSpecifierDescription[] _proportionalRadialLabelFormatSpecifiers = null;
        private string _legendProportionalRadialLabelFormat = null;
        private FormatSpecifierDescription[] _legendProportionalRadialLabelFormatSpecifiers = null;
        private string _othersProportionalRadialLabelFormat = null;
        private string _othersCategoryBrush = null;
        private string _othersCategoryOutline = null;
        private FormatSpecifierDescription[] _othersProportionalRadialLabelFormatSpecifiers = null;
        private string _othersLegendProportionalRadialLabelFormat = null;
        private FormatSpecifierDescription[] _othersLegendProportionalRadialLabelFormatSpecifiers = null;
        /// <summary>
        /// Flags default to false until their setters run.
        /// </summary>
        private bool _isCustomRadialStyleAllowed;
        private bool _isCustomRadialMarkerStyleAllowed;
        private string _transitionInMode = null;
        private bool _isTransitionInEnabled;
        /// <summary>
        /// Axis references are plain strings, and nothing in this class checks that they name an
        /// existing axis.
        /// </summary>
        private string _angleAxisRef = null;
        private string _valueAxisRef = null;
        private bool _clipSeriesToBounds;
        /// <summary>
        /// These back AssigningRadialStyleRef and AssigningRadialMarkerStyleRef. The field names
        /// drop the "Ref" suffix, so search by property name when renaming.
        /// </summary>
        private string _assigningRadialStyle = null;
        private string _assigningRadialMarkerStyle = null;

        /// <summary>
        /// The abstract class still reports "RadialBase". A subclass that overrides Type again
        /// replaces this value.
        /// </summary>
        public override string Type
        {
            get
            {
                return "RadialBase";
            }
        }

        /// <summary>
        /// Leaves every field at its default: ints 0, bools false, strings and arrays null.
        /// </summary>
        public RadialBaseDescription()
        {
        }

        /// <summary>
        /// The client name is the camelCase form, while the MarkDirty argument is the PascalCase
        /// property name. It is a plain string literal the compiler does not check, so a rename
        /// must update it by hand.
        /// </summary>
        [ClientNameAttribute("autoCalloutLabelPrecision")]
        public int AutoCalloutLabelPrecision
        {
            get
            {
                return _autoCalloutLabelPrecision;
            }
            set
            {
                _autoCalloutLabelPrecision = value;

                MarkDirty("AutoCalloutLabelPrecision");
            }
        }

        /// <summary>
        /// Separate from AutoCalloutLabelPrecision. Each setter reports only its own name, so
        /// changing one leaves the other's value and its MarkDirty call untouched.
        /// </summary>
        [ClientNameAttribute("autoCalloutPercentagePrecision")]
        public int AutoCalloutPercentagePrecision
        {
            get
            {
                return _autoCalloutPercentagePrecision;
            }
            set
            {
                _autoCalloutPercentagePrecision = value;

                MarkDirty("AutoCalloutPercentagePrecision");
            }
        }

        /// <summary>
        /// Any string, null included, is stored as given, with no trimming or validation.
        /// </summary>
        [ClientNameAttribute("autoCalloutLabelValueSeparator")]
        public string AutoCalloutLabelValueSeparator
        {
            get
            {
                return _autoCalloutLabelValueSeparator;
            }
            set
            {
                _autoCalloutLabelValueSeparator = value;

                MarkDirty("AutoCalloutLabelValueSeparator");
            }
        }

        /// <summary>
        /// Label modes are kept as strings rather than enums, so a misspelled mode is stored here
        /// without error.
        /// </summary>
        [ClientNameAttribute("legendRadialLabelMode")]
        public string LegendRadialLabelMode
        {
            get
            {
                return _legendRadialLabelMode;
            }
            set
            {
                _legendRadialLabelMode = value;

                MarkDirty("LegendRadialLabelMode");
            }
        }

        /// <summary>
        /// Follows the same string-mode pattern, and the value is not checked against any set of
        /// modes in this class.
        /// </summary>
        [ClientNameAttribute("categoryCollisionMode")]
        public string CategoryCollisionMode
        {
            get
            {
                return _categoryCollisionMode;
            }
            set
            {
                _categoryCollisionMode = value;

                MarkDirty("CategoryCollisionMode");
            }
        }

        [ClientNameAttribute("autoCalloutRadialLabelMode")]
        public string AutoCalloutRadialLabelMode
        {
            get
            {
                return _autoCalloutRadialLabelMode;
            }
            set
            {
                _autoCalloutRadialLabelMode = value;

                MarkDirty("AutoCalloutRadialLabelMode");
            }
        }

        /// <summary>
        /// This format string and the specifier array below are separate properties. Setting one
        /// neither changes nor reports the other.
        /// </summary>
        [ClientNameAttribute("autoCalloutOthersLabelFormat")]
        public string AutoCalloutOthersLabelFormat
        {
            get
            {
                return _autoCalloutOthersLabelFormat;
            }
            set
            {
                _autoCalloutOthersLabelFormat = value;

                MarkDirty("AutoCalloutOthersLabelFormat");
            }
        }

        [ClientNameAttribute("autoCalloutOthersLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] AutoCalloutOthersLabelFormatSpecifiers
        {
            get
            {
                return _autoCalloutOthersLabelFormatSpecifiers;
            }
            set
            {
                _autoCalloutOthersLabelFormatSpecifiers = value;

                MarkDirty("AutoCalloutOthersLabelFormatSpecifiers");
            }
        }

        /// <summary>
        /// Three format and specifier pairs follow, for main, legend and others labels. Each member
        /// of each pair is set and reported on its own.
        /// </summary>
        [ClientNameAttribute("proportionalRadialLabelFormat")]
        public string ProportionalRadialLabelFormat
        {
            get
            {
                return _proportionalRadialLabelFormat;
            }
            set
            {
                _proportionalRadialLabelFormat = value;

                MarkDirty("ProportionalRadialLabelFormat");
            }
        }

        [ClientNameAttribute("proportionalRadialLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] ProportionalRadialLabelFormatSpecifiers
        {
            get
            {
                return _proportionalRadialLabelFormatSpecifiers;
            }
            set
            {
                _proportionalRadialLabelFormatSpecifiers = value;

                MarkDirty("ProportionalRadialLabelFormatSpecifiers");
            }
        }

        [ClientNameAttribute("legendProportionalRadialLabelFormat")]
        public string LegendProportionalRadialLabelFormat
        {
            get
            {
                return _legendProportionalRadialLabelFormat;
            }
            set
            {
                _legendProportionalRadialLabelFormat = value;

                MarkDirty("LegendProportionalRadialLabelFormat");
            }
        }

        [ClientNameAttribute("legendProportionalRadialLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] LegendProportionalRadialLabelFormatSpecifiers
        {
            get
            {
                return _legendProportionalRadialLabelFormatSpecifiers;
            }
            set
            {
                _legendProportionalRadialLabelFormatSpecifiers = value;

                MarkDirty("LegendProportionalRadialLabelFormatSpecifiers");
            }
        }

        [ClientNameAttribute("othersProportionalRadialLabelFormat")]
        public string OthersProportionalRadialLabelFormat
        {
            get
            {
                return _othersProportionalRadialLabelFormat;
            }
            set
            {
                _othersProportionalRadialLabelFormat = value;

                MarkDirty("OthersProportionalRadialLabelFormat");
            }
        }

        /// <summary>
        /// Brush and outline for the others category are plain strings, and no parsing of their
        /// values happens here.
        /// </summary>
        [ClientNameAttribute("othersCategoryBrush")]
        public string OthersCategoryBrush
        {
            get
            {
                return _othersCategoryBrush;
            }
            set
            {
                _othersCategoryBrush = value;

                MarkDirty("OthersCategoryBrush");
            }
        }

        [ClientNameAttribute("othersCategoryOutline")]
        public string OthersCategoryOutline
        {
            get
            {
                return _othersCategoryOutline;
            }
            set
            {
                _othersCategoryOutline = value;

                MarkDirty("OthersCategoryOutline");
            }
        }

        /// <summary>
        /// Pairs by name with OthersProportionalRadialLabelFormat above, not by declaration
        /// position. Setting either leaves the other unchanged.
        /// </summary>
        [ClientNameAttribute("othersProportionalRadialLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] OthersProportionalRadialLabelFormatSpecifiers
        {
            get
            {
                return _othersProportionalRadialLabelFormatSpecifiers;
            }
            set
            {
                _othersProportionalRadialLabelFormatSpecifiers = value;

                MarkDirty("OthersProportionalRadialLabelFormatSpecifiers");
            }
        }

        [ClientNameAttribute("othersLegendProportionalRadialLabelFormat")]
        public string OthersLegendProportionalRadialLabelFormat
        {
            get
            {
                return _othersLegendProportionalRadialLabelFormat;
            }
            set
            {
                _othersLegendProportionalRadialLabelFormat = value;

                MarkDirty("OthersLegendProportionalRadialLabelFormat");
            }
        }

        [ClientNameAttribute("othersLegendProportionalRadialLabelFormatSpecifiers")]
        public FormatSpecifierDescription[] OthersLegendProportionalRadialLabelFormatSpecifiers
        {
            get
            {
                return _othersLegendProportionalRadialLabelFormatSpecifiers;
            }
            set
            {
                _othersLegendProportionalRadialLabelFormatSpecifiers = value;

                MarkDirty("OthersLegendProportionalRadialLabelFormatSpecifiers");
            }
        }

        /// <summary>
        /// Both custom-style flags are independent of the AssigningRadial...StyleRef strings, so
        /// setting a reference does not change either flag.
        /// </summary>
        [ClientNameAttribute("isCustomRadialStyleAllowed")]
        public bool IsCustomRadialStyleAllowed
        {
            get
            {
                return _isCustomRadialStyleAllowed;
            }
            set
            {
                _isCustomRadialStyleAllowed = value;

                MarkDirty("IsCustomRadialStyleAllowed");
            }
        }

        [ClientNameAttribute("isCustomRadialMarkerStyleAllowed")]
        public bool IsCustomRadialMarkerStyleAllowed
        {
            get
            {
                return _isCustomRadialMarkerStyleAllowed;
            }
            set
            {
                _isCustomRadialMarkerStyleAllowed = value;

                MarkDirty("IsCustomRadialMarkerStyleAllowed");
            }
        }

        /// <summary>
        /// TransitionInMode and IsTransitionInEnabled are stored separately. Setting the mode does
        /// not enable the transition, and disabling it keeps the mode string.
        /// </summary>
        [ClientNameAttribute("transitionInMode")]
        public string TransitionInMode
        {
            get
            {
                return _transitionInMode;
            }
            set
            {
                _transitionInMode = value;

                MarkDirty("TransitionInMode");
            }
        }

        [ClientNameAttribute("isTransitionInEnabled")]
        public bool IsTransitionInEnabled
        {
            get
            {
                return _isTransitionInEnabled;
            }
            set
            {
                _isTransitionInEnabled = value;

                MarkDirty("IsTransitionInEnabled");
            }
        }

        /// <summary>
        /// Angle and value axis references are independent strings, so either can be null while the
        /// other is set.
        /// </summary>
        [ClientNameAttribute("angleAxisRef")]
        public string AngleAxisRef
        {
            get
            {
                return _angleAxisRef;
            }
            set
            {
                _angleAxisRef = value;

                MarkDirty("AngleAxisRef");
            }
        }

        [ClientNameAttribute("valueAxisRef")]
        public string ValueAxisRef
        {
            get
            {
                return _valueAxisRef;
            }
            set
            {
                _valueAxisRef = value;

                MarkDirty("ValueAxisRef");
            }
        }

        /// <summary>
        /// Defaults to false until set. Like the other flags, each assignment calls MarkDirty even
        /// if the value is unchanged.
        /// </summary>
        [ClientNameAttribute("clipSeriesToBounds")]
        public bool ClipSeriesToBounds
        {
            get
            {
                return _clipSeriesToBounds;
            }
            set
            {
                _clipSeriesToBounds = value;

                MarkDirty("ClipSeriesToBounds");
            }
        }

        /// <summary>
        /// The property and client names end in "Ref", but the backing field is
        /// _assigningRadialStyle. MarkDirty receives "AssigningRadialStyleRef".
        /// </summary>
        [NativePropertyAttribute]
        [ClientNameAttribute("assigningRadialStyleRef")]
        public string AssigningRadialStyleRef
        {
            get
            {
                return _assigningRadialStyle;
            }
            set
            {
                _assigningRadialStyle = value;

                MarkDirty("AssigningRadialStyleRef");
            }
        }

        /// <summary>
        /// Same naming split as the property above: the field is _assigningRadialMarkerStyle, while
        /// the property, client name and MarkDirty string carry "Ref".
        /// </summary>
        [NativePropertyAttribute]
        [ClientNameAttribute("assigningRadialMarkerStyleRef")]
        public string AssigningRadialMarkerStyleRef
        {
            get
            {
                return _assigningRadialMarkerStyle;
            }
            set
            {
                _assigningRadialMarkerStyle = value;

                MarkDirty("AssigningRadialMarkerStyleRef");
            }
        }
    }
}
