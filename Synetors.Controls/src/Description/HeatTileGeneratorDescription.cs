/*
 * Holds a heat tile generator's settings as private fields behind public properties, matched one
 * for one by HeatTileGeneratorDescriptionMetadata. Every setter stores the incoming value and then
 * calls the inherited MarkDirty with the property's PascalCase name. For all nineteen properties
 * that string equals the property's key in FillMetadata, so a rename keeps them in step only if
 * both strings are changed. Getters return the field as stored, with no defaults: unset numbers
 * read 0, unset flags read false, and unset strings and arrays read null. No setter validates its
 * input or compares it with the old value, so reassigning the same value still calls MarkDirty.
 */
namespace Synetors.Controls.Description
{
    using System;
    using Synetors;
    using System.ComponentModel;
    
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class HeatTileGeneratorDescription : TileGeneratorDescription
    {
        /// <summary>
        /// The setter keeps the caller's array itself, not a copy, so later writes to its elements
        /// show through YValues without any MarkDirty call; only assigning a whole new array
        /// reaches the setter.
        /// </summary>
        private double[] _yValues;
        
        /// <summary>
        /// Same reference behaviour as _yValues; registered in the metadata as Array:double.
        /// </summary>
        private double[] _xValues;
        
        /// <summary>
        /// Also registered as Array:double; this class never compares its length with XValues or
        /// YValues, so arrays of different lengths are stored as given.
        /// </summary>
        private double[] _values;
        
        /// <summary>
        /// A colour held as a plain string and registered with the Color descriptor; this class
        /// does not check the string's format.
        /// </summary>
        private string _minimumColor;
        
        private string _maximumColor;
        
        /// <summary>
        /// Each element is a colour string, registered as Array:string:Color, whereas MinimumColor
        /// and MaximumColor are single Color strings.
        /// </summary>
        private string[] _scaleColors;
        
        /// <summary>
        /// Stored apart from _scaleColors; nothing here checks that the two arrays have the same
        /// length.
        /// </summary>
        private double[] _scaleColorOffsets;
        
        /// <summary>
        /// Defaults to 0 and accepts any double, including negatives, NaN or infinities, which are
        /// stored as given.
        /// </summary>
        private double _blurRadius;
        
        /// <summary>
        /// Not kept in any order against _blurRadius; a maximum below the current BlurRadius is
        /// stored unchanged.
        /// </summary>
        private double _maxBlurRadius;
        
        private bool _useBlurRadiusAdjustedForZoom;
        
        private bool _useGlobalMinMax;
        
        private bool _useGlobalMinMaxAdjustedForZoom;
        
        /// <summary>
        /// Independent of _maximumValue; a minimum above the maximum, for example 10 against 5, is
        /// accepted and both values are kept.
        /// </summary>
        private double _minimumValue;
        
        private double _maximumValue;
        
        /// <summary>
        /// Defaults to 0 until set and is stored whatever UseLogarithmicScale holds; values such as
        /// 0, 1 or negatives are not rejected here.
        /// </summary>
        private double _logarithmBase;
        
        private bool _useLogarithmicScale;
        
        private bool _useWebWorkers;
        
        /// <summary>
        /// Registered as a plain String; null until assigned.
        /// </summary>
        private string _webWorkerScriptPath;
        
        /// <summary>
        /// Registered with a parenthesised prefix ahead of DataRef, unlike the plain String used
        /// for WebWorkerScriptPath.
        /// </summary>
        private string _webWorkerInstanceRef;
        
        /// <summary>
        /// Overrides the base Type with "HeatTileGenerator", the same string
        /// HeatTileGeneratorDescriptionMetadata passes both to RegisterDescriptionConstructor and
        /// to Register.
        /// </summary>
        public override string Type
        {
            get
            {
                return "HeatTileGenerator";
            }
        }
        
        #region YValues
        [System.Runtime.CompilerServices.ClientNameAttribute("yValues")]
        public double[] YValues
        {
            get
            {
                return this._yValues;
            }
            set
            {
                this._yValues = value;
                // "YValues" here is the metadata key. The ClientName attribute above differs from
                // it only in the case of its first letter, and every property below pairs its
                // names the same way.
                this.MarkDirty("YValues");
            }
        }
        #endregion

        #region XValues
        [System.Runtime.CompilerServices.ClientNameAttribute("xValues")]
        public double[] XValues
        {
            get
            {
                return this._xValues;
            }
            set
            {
                this._xValues = value;
                this.MarkDirty("XValues");
            }
        }
        #endregion

        #region Values
        [System.Runtime.CompilerServices.ClientNameAttribute("values")]
        public double[] Values
        {
            get
            {
                return this._values;
            }
            set
            {
                this._values = value;
                this.MarkDirty("Values");
            }
        }
        #endregion

        #region MinimumColor
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumColor")]
        public string MinimumColor
        {
            get
            {
                return this._minimumColor;
            }
            set
            {
                this._minimumColor = value;
                this.MarkDirty("MinimumColor");
            }
        }
        #endregion

        #region MaximumColor
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumColor")]
        public string MaximumColor
        {
            get
            {
                return this._maximumColor;
            }
            set
            {
                this._maximumColor = value;
                this.MarkDirty("MaximumColor");
            }
        }
        #endregion

        #region ScaleColors
        [System.Runtime.CompilerServices.ClientNameAttribute("scaleColors")]
        public string[] ScaleColors
        {
            get
            {
                return this._scaleColors;
            }
            set
            {
                this._scaleColors = value;
                this.MarkDirty("ScaleColors");
            }
        }
        #endregion

        #region ScaleColorOffsets
        [System.Runtime.CompilerServices.ClientNameAttribute("scaleColorOffsets")]
        public double[] ScaleColorOffsets
        {
            get
            {
                return this._scaleColorOffsets;
            }
            set
            {
                this._scaleColorOffsets = value;
                this.MarkDirty("ScaleColorOffsets");
            }
        }
        #endregion

        #region BlurRadius
        [System.Runtime.CompilerServices.ClientNameAttribute("blurRadius")]
        public double BlurRadius
        {
            get
            {
                return this._blurRadius;
            }
            set
            {
                this._blurRadius = value;
                this.MarkDirty("BlurRadius");
            }
        }
        #endregion

        #region MaxBlurRadius
        [System.Runtime.CompilerServices.ClientNameAttribute("maxBlurRadius")]
        public double MaxBlurRadius
        {
            get
            {
                return this._maxBlurRadius;
            }
            set
            {
                this._maxBlurRadius = value;
                this.MarkDirty("MaxBlurRadius");
            }
        }
        #endregion

        #region UseBlurRadiusAdjustedForZoom
        [System.Runtime.CompilerServices.ClientNameAttribute("useBlurRadiusAdjustedForZoom")]
        public bool UseBlurRadiusAdjustedForZoom
        {
            get
            {
                return this._useBlurRadiusAdjustedForZoom;
            }
            set
            {
                this._useBlurRadiusAdjustedForZoom = value;
                this.MarkDirty("UseBlurRadiusAdjustedForZoom");
            }
        }
        #endregion

        #region UseGlobalMinMax
        /// <summary>
        /// Setting this flag does not change MinimumValue, MaximumValue or
        /// UseGlobalMinMaxAdjustedForZoom; each is stored and marked on its own.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("useGlobalMinMax")]
        public bool UseGlobalMinMax
        {
            get
            {
                return this._useGlobalMinMax;
            }
            set
            {
                this._useGlobalMinMax = value;
                this.MarkDirty("UseGlobalMinMax");
            }
        }
        #endregion

        #region UseGlobalMinMaxAdjustedForZoom
        [System.Runtime.CompilerServices.ClientNameAttribute("useGlobalMinMaxAdjustedForZoom")]
        public bool UseGlobalMinMaxAdjustedForZoom
        {
            get
            {
                return this._useGlobalMinMaxAdjustedForZoom;
            }
            set
            {
                this._useGlobalMinMaxAdjustedForZoom = value;
                this.MarkDirty("UseGlobalMinMaxAdjustedForZoom");
            }
        }
        #endregion

        #region MinimumValue
        [System.Runtime.CompilerServices.ClientNameAttribute("minimumValue")]
        public double MinimumValue
        {
            get
            {
                return this._minimumValue;
            }
            set
            {
                this._minimumValue = value;
                this.MarkDirty("MinimumValue");
            }
        }
        #endregion

        #region MaximumValue
        [System.Runtime.CompilerServices.ClientNameAttribute("maximumValue")]
        public double MaximumValue
        {
            get
            {
                return this._maximumValue;
            }
            set
            {
                this._maximumValue = value;
                this.MarkDirty("MaximumValue");
            }
        }
        #endregion

        #region LogarithmBase
        [System.Runtime.CompilerServices.ClientNameAttribute("logarithmBase")]
        public double LogarithmBase
        {
            get
            {
                return this._logarithmBase;
            }
            set
            {
                this._logarithmBase = value;
                this.MarkDirty("LogarithmBase");
            }
        }
        #endregion

        #region UseLogarithmicScale
        [System.Runtime.CompilerServices.ClientNameAttribute("useLogarithmicScale")]
        public bool UseLogarithmicScale
        {
            get
            {
                return this._useLogarithmicScale;
            }
            set
            {
                this._useLogarithmicScale = value;
                this.MarkDirty("UseLogarithmicScale");
            }
        }
        #endregion

        #region UseWebWorkers
        [System.Runtime.CompilerServices.ClientNameAttribute("useWebWorkers")]
        public bool UseWebWorkers
        {
            get
            {
                return this._useWebWorkers;
            }
            set
            {
                this._useWebWorkers = value;
                this.MarkDirty("UseWebWorkers");
            }
        }
        #endregion

        #region WebWorkerScriptPath
        [System.Runtime.CompilerServices.ClientNameAttribute("webWorkerScriptPath")]
        public string WebWorkerScriptPath
        {
            get
            {
                return this._webWorkerScriptPath;
            }
            set
            {
                this._webWorkerScriptPath = value;
                this.MarkDirty("WebWorkerScriptPath");
            }
        }
        #endregion

        #region WebWorkerInstanceRef
        [System.Runtime.CompilerServices.ClientNameAttribute("webWorkerInstanceRef")]
        public string WebWorkerInstanceRef
        {
            get
            {
                return this._webWorkerInstanceRef;
            }
            set
            {
                this._webWorkerInstanceRef = value;
                this.MarkDirty("WebWorkerInstanceRef");
            }
        }
        #endregion

    }
}
