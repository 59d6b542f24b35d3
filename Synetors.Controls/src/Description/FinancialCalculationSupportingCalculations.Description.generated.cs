/*
 * Describes a FinancialCalculationSupportingCalculations for a TypeDescriptionContext. It holds
 * four column calculations, four data-source averages and one event reference. Register fills a
 * static map once, then registers a factory and the map under the name Type returns. Both
 * calculation metadata types it depends on are registered from EnsureMetadata, and only when the
 * context does not already report this map. Each setter stores its value and then calls MarkDirty
 * with the property's metadata key.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;
    
    
    public class FinancialCalculationSupportingCalculationsDescriptionMetadata {
        /// <summary>
        /// Filled on the first call and reused for every later context.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata)) return;
            context.MarkSeen(_metadata);
            // Both dependencies are registered after MarkSeen, and in this order: the column
            // calculation type first, then the data-source calculation type.
            ColumnSupportingCalculationDescriptionMetadata.Register(context);
            DataSourceSupportingCalculationDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // The first four entries use the column calculation type; their properties are
            // ColumnSupportingCalculationDescription.
            metadata[ "EMA" ] = "ExportedType:ColumnSupportingCalculation";
            metadata[ "SMA" ] = "ExportedType:ColumnSupportingCalculation";
            metadata[ "STDEV" ] = "ExportedType:ColumnSupportingCalculation";
            metadata[ "MovingSum" ] = "ExportedType:ColumnSupportingCalculation";
            // The four oscillator averages use the data-source calculation type; their properties
            // are DataSourceSupportingCalculationDescription.
            metadata[ "ShortVolumeOscillatorAverage" ] = "ExportedType:DataSourceSupportingCalculation";
            metadata[ "LongVolumeOscillatorAverage" ] = "ExportedType:DataSourceSupportingCalculation";
            metadata[ "ShortPriceOscillatorAverage" ] = "ExportedType:DataSourceSupportingCalculation";
            metadata[ "LongPriceOscillatorAverage" ] = "ExportedType:DataSourceSupportingCalculation";
            // This is the only EventRef entry here. The property holds a string and, unlike the
            // FinalValueLayer event reference, has no NativeProperty attribute.
            metadata[ "MakeSafeRef" ] = "EventRef:FinancialCalculationDivideHandler:makeSafe";
        }
        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FinancialCalculationSupportingCalculations", () => { return new FinancialCalculationSupportingCalculationsDescription(); });
            context.Register("FinancialCalculationSupportingCalculations", _metadata);
        }
    }

    [ DontHideAttribute ]
    [ DontObfuscateAttribute ]
    public class FinancialCalculationSupportingCalculationsDescription : Description {
        
        
        /// <summary>
        /// This literal must match the name used in Register for the factory and the map.
        /// </summary>
        public virtual string Type { get { return "FinancialCalculationSupportingCalculations"; } }
        
        public FinancialCalculationSupportingCalculationsDescription() {
        }
        
        
        private ColumnSupportingCalculationDescription _eMA;
        /// <summary>
        /// The ClientName lowercases only the first letter of EMA; SMA and STDEV below follow the
        /// same pattern.
        /// </summary>
        [ ClientName("eMA") ]
        public ColumnSupportingCalculationDescription EMA {
            get {
                return _eMA;
            }
            set {
                _eMA = value;
                MarkDirty("EMA");
            }
        }
        private ColumnSupportingCalculationDescription _sMA;
        [ ClientName("sMA") ]
        public ColumnSupportingCalculationDescription SMA {
            get {
                return _sMA;
            }
            set {
                _sMA = value;
                MarkDirty("SMA");
            }
        }
        private ColumnSupportingCalculationDescription _sTDEV;
        [ ClientName("sTDEV") ]
        public ColumnSupportingCalculationDescription STDEV {
            get {
                return _sTDEV;
            }
            set {
                _sTDEV = value;
                MarkDirty("STDEV");
            }
        }
        private ColumnSupportingCalculationDescription _movingSum;
        [ ClientName("movingSum") ]
        public ColumnSupportingCalculationDescription MovingSum {
            get {
                return _movingSum;
            }
            set {
                _movingSum = value;
                MarkDirty("MovingSum");
            }
        }
        /// <summary>
        /// The short and long averages are independent properties, and setting one does not touch
        /// the other.
        /// </summary>
        private DataSourceSupportingCalculationDescription _shortVolumeOscillatorAverage;
        [ ClientName("shortVolumeOscillatorAverage") ]
        public DataSourceSupportingCalculationDescription ShortVolumeOscillatorAverage {
            get {
                return _shortVolumeOscillatorAverage;
            }
            set {
                _shortVolumeOscillatorAverage = value;
                MarkDirty("ShortVolumeOscillatorAverage");
            }
        }
        private DataSourceSupportingCalculationDescription _longVolumeOscillatorAverage;
        [ ClientName("longVolumeOscillatorAverage") ]
        public DataSourceSupportingCalculationDescription LongVolumeOscillatorAverage {
            get {
                return _longVolumeOscillatorAverage;
            }
            set {
                _longVolumeOscillatorAverage = value;
                MarkDirty("LongVolumeOscillatorAverage");
            }
        }
        private DataSourceSupportingCalculationDescription _shortPriceOscillatorAverage;
        [ ClientName("shortPriceOscillatorAverage") ]
        public DataSourceSupportingCalculationDescription ShortPriceOscillatorAverage {
            get {
                return _shortPriceOscillatorAverage;
            }
            set {
                _shortPriceOscillatorAverage = value;
                MarkDirty("ShortPriceOscillatorAverage");
            }
        }
        private DataSourceSupportingCalculationDescription _longPriceOscillatorAverage;
        [ ClientName("longPriceOscillatorAverage") ]
        public DataSourceSupportingCalculationDescription LongPriceOscillatorAverage {
            get {
                return _longPriceOscillatorAverage;
            }
            set {
                _longPriceOscillatorAverage = value;
                MarkDirty("LongPriceOscillatorAverage");
            }
        }
        private string _makeSafeRef;
        [ ClientName("makeSafeRef") ]
        public string MakeSafeRef {
            get {
                return _makeSafeRef;
            }
            set {
                _makeSafeRef = value;
                // The MarkDirty key keeps the Ref suffix, matching the metadata key.
                MarkDirty("MakeSafeRef");
            }
        }
    }
}
