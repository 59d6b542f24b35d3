/*
 * Describes a dashboard tile summary with five values: the Field, the Operand, an Alias, a
 * CalculatorDisplayName and a reference to a provideCalculator event handler. Each setter stores
 * the value and passes the property name to MarkDirty, matching the keys in
 * DashboardTileSummaryDescriptionDescriptionMetadata.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class DashboardTileSummaryDescriptionDescription : Description
    {
        private string _field;
        /// <summary>
        /// Operand is a free string. The metadata names six accepted values, from Min to Custom,
        /// but nothing here enforces them.
        /// </summary>
        private string _operand;
        private string _alias;
        private string _calculatorDisplayName;
        /// <summary>
        /// The field is named _provideCalculator, while the property, client name and MarkDirty key
        /// all use ProvideCalculatorRef.
        /// </summary>
        private string _provideCalculator;
        public virtual string Type
        {
            get {
                return "DashboardTileSummaryDescription";
            }
        }
        public DashboardTileSummaryDescriptionDescription()
        {
        }
        [System.Runtime.CompilerServices.ClientName("field")]
        public string Field
        {
            get {
                return this._field;
            }
            set {
                this._field = value;
                MarkDirty("Field");
            }
        }
        [System.Runtime.CompilerServices.ClientName("operand")]
        public string Operand
        {
            get {
                return this._operand;
            }
            set {
                this._operand = value;
                MarkDirty("Operand");
            }
        }
        [System.Runtime.CompilerServices.ClientName("alias")]
        public string Alias
        {
            get {
                return this._alias;
            }
            set {
                this._alias = value;
                MarkDirty("Alias");
            }
        }
        [System.Runtime.CompilerServices.ClientName("calculatorDisplayName")]
        public string CalculatorDisplayName
        {
            get {
                return this._calculatorDisplayName;
            }
            set {
                this._calculatorDisplayName = value;
                MarkDirty("CalculatorDisplayName");
            }
        }
        /// <summary>
        /// Marked as a native property. The metadata treats it as an EventRef whose handler takes
        /// ProvideCalculatorEventArgs.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientName("provideCalculatorRef")]
        public string ProvideCalculatorRef
        {
            get {
                return this._provideCalculator;
            }
            set {
                this._provideCalculator = value;
                MarkDirty("ProvideCalculatorRef");
            }
        }
        /// <summary>
        /// Marshalled by value like the sort description, with the alias equal to Type.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "DashboardTileSummaryDescription";
    }
}
