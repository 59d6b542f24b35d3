/*
 * Describes a FinancialCalculationDataSource for a TypeDescriptionContext: three calculated
 * columns plus period, count, range and multiplier settings. Register fills a static map once and
 * registers a factory plus the map under the name Type returns. This description has no base
 * metadata. Its column dependency is registered from EnsureMetadata, and only when the context
 * does not already report this map. Every property setter stores its value and then calls
 * MarkDirty with the same key used in the map.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;
    
    
    public class FinancialCalculationDataSourceDescriptionMetadata {
        /// <summary>
        /// Static, so it is filled on the first Register call and shared by every later context.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Returning here also skips the CalculatedColumn registration, so that dependency is
            // registered once per context that reports this map.
            if (context.HasMetadata(_metadata)) return;
            context.MarkSeen(_metadata);
            // This is needed because the three column entries below name CalculatedColumn.
            CalculatedColumnDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // The three column entries are backed by CalculatedColumnDescription properties.
            metadata[ "TypicalColumn" ] = "ExportedType:CalculatedColumn";
            metadata[ "TrueRange" ] = "ExportedType:CalculatedColumn";
            metadata[ "TrueLow" ] = "ExportedType:CalculatedColumn";
            // Period, ShortPeriod and LongPeriod are separate integers; nothing here relates or
            // validates them.
            metadata[ "Period" ] = "Number:int";
            metadata[ "ShortPeriod" ] = "Number:int";
            metadata[ "LongPeriod" ] = "Number:int";
            // Count, CalculateFrom and CalculateCount are plain integers that default to 0; no
            // range check is made when they are set.
            metadata[ "Count" ] = "Number:int";
            metadata[ "CalculateFrom" ] = "Number:int";
            metadata[ "CalculateCount" ] = "Number:int";
            // Multiplier and the two bounds are doubles and also default to 0.
            metadata[ "Multiplier" ] = "Number:double";
            metadata[ "MinimumValue" ] = "Number:double";
            metadata[ "MaximumValue" ] = "Number:double";
            // This boolean is stored separately from MinimumValue and MaximumValue; nothing in
            // this class ties them together.
            metadata[ "SpecifiesRange" ] = "Boolean";
        }
        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FinancialCalculationDataSource", () => { return new FinancialCalculationDataSourceDescription(); });
            context.Register("FinancialCalculationDataSource", _metadata);
        }
    }

    [ DontHideAttribute ]
    [ DontObfuscateAttribute ]
    public class FinancialCalculationDataSourceDescription : Description {
        
        
        /// <summary>
        /// The string must equal the name used in both registration calls in Register.
        /// </summary>
        public virtual string Type { get { return "FinancialCalculationDataSource"; } }
        
        public FinancialCalculationDataSourceDescription() {
        }
        
        
        /// <summary>
        /// The setter stores the reference it is given, and a null value is also stored and marked
        /// dirty.
        /// </summary>
        private CalculatedColumnDescription _typicalColumn;
        [ ClientName("typicalColumn") ]
        public CalculatedColumnDescription TypicalColumn {
            get {
                return _typicalColumn;
            }
            set {
                _typicalColumn = value;
                MarkDirty("TypicalColumn");
            }
        }
        private CalculatedColumnDescription _trueRange;
        [ ClientName("trueRange") ]
        public CalculatedColumnDescription TrueRange {
            get {
                return _trueRange;
            }
            set {
                _trueRange = value;
                MarkDirty("TrueRange");
            }
        }
        private CalculatedColumnDescription _trueLow;
        [ ClientName("trueLow") ]
        public CalculatedColumnDescription TrueLow {
            get {
                return _trueLow;
            }
            set {
                _trueLow = value;
                MarkDirty("TrueLow");
            }
        }
        private int _period;
        [ ClientName("period") ]
        public int Period {
            get {
                return _period;
            }
            set {
                _period = value;
                MarkDirty("Period");
            }
        }
        private int _shortPeriod;
        [ ClientName("shortPeriod") ]
        public int ShortPeriod {
            get {
                return _shortPeriod;
            }
            set {
                _shortPeriod = value;
                MarkDirty("ShortPeriod");
            }
        }
        private int _longPeriod;
        [ ClientName("longPeriod") ]
        public int LongPeriod {
            get {
                return _longPeriod;
            }
            set {
                _longPeriod = value;
                MarkDirty("LongPeriod");
            }
        }
        private int _count;
        [ ClientName("count") ]
        public int Count {
            get {
                return _count;
            }
            set {
                _count = value;
                MarkDirty("Count");
            }
        }
        /// <summary>
        /// This setter stores the value without comparing it to CalculateCount or Count.
        /// </summary>
        private int _calculateFrom;
        [ ClientName("calculateFrom") ]
        public int CalculateFrom {
            get {
                return _calculateFrom;
            }
            set {
                _calculateFrom = value;
                MarkDirty("CalculateFrom");
            }
        }
        private int _calculateCount;
        [ ClientName("calculateCount") ]
        public int CalculateCount {
            get {
                return _calculateCount;
            }
            set {
                _calculateCount = value;
                MarkDirty("CalculateCount");
            }
        }
        private double _multiplier;
        [ ClientName("multiplier") ]
        public double Multiplier {
            get {
                return _multiplier;
            }
            set {
                _multiplier = value;
                MarkDirty("Multiplier");
            }
        }
        private double _minimumValue;
        [ ClientName("minimumValue") ]
        public double MinimumValue {
            get {
                return _minimumValue;
            }
            set {
                _minimumValue = value;
                MarkDirty("MinimumValue");
            }
        }
        /// <summary>
        /// No check keeps MaximumValue above MinimumValue when either one is set.
        /// </summary>
        private double _maximumValue;
        [ ClientName("maximumValue") ]
        public double MaximumValue {
            get {
                return _maximumValue;
            }
            set {
                _maximumValue = value;
                MarkDirty("MaximumValue");
            }
        }
        private bool _specifiesRange;
        [ ClientName("specifiesRange") ]
        public bool SpecifiesRange {
            get {
                return _specifiesRange;
            }
            set {
                _specifiesRange = value;
                // MarkDirty is called on every assignment, whether or not the value changed.
                MarkDirty("SpecifiesRange");
            }
        }
    }
}
