/*
 * Describes one summary as a field, an operand and an alias, and keeps a SummaryCalculator chosen
 * from the operand. It can be linked to a SummaryDescription; while linked, that description's
 * ProvideCalculator event is relayed to this object's own handlers, and the calculator they supply
 * replaces the current one.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
    [Widget]
    [TSEmitModuleDefinitions]
    [JsonAPIMarshalByValue]
    public class DataSourceSummaryDescription
    {
        private string _field;
        private DataSourceSummaryOperand _operand;
        private SummaryCalculator _calculator;
        private string _calculatorDisplayName;
        private SummaryDescription _dataSourceSummaryDesc;

        public DataSourceSummaryDescription()
            : base()
        {
        }
        /// <summary>
        /// With only a field given, the summary defaults to Count, which also installs a count
        /// calculator through the Operand setter.
        /// </summary>
        public DataSourceSummaryDescription(string fld)
        {
            Field = fld;
            Operand = DataSourceSummaryOperand.Count;
        }

        public DataSourceSummaryDescription(string fld, DataSourceSummaryOperand operand)
        {
            Field = fld;
            Operand = operand;
        }
        internal bool HasResolvedSchema { get; set; }
        internal DataSourceSchemaPropertyType ResolvedPropertySchema { get; set; }

        public string Field
        {
            get { return _field; }
            set { _field = value; }
        }

        public DataSourceSummaryOperand Operand
        {
            get { return _operand; }
            set 
            {
                _operand = value;

                // Each listed operand installs a new built-in calculator; any other operand value
                // leaves the previous calculator in place.
                switch (_operand)
                {
                    case DataSourceSummaryOperand.Min:
                        this.Calculator = new MinSummaryCalculator();
                        break;

                    case DataSourceSummaryOperand.Max:
                        this.Calculator = new MaxSummaryCalculator();
                        break;

                    case DataSourceSummaryOperand.Sum:
                        this.Calculator = new SumSummaryCalculator();
                        break;

                    case DataSourceSummaryOperand.Average:
                        this.Calculator = new AverageSummaryCalculator();
                        break;

                    case DataSourceSummaryOperand.Count:
                        this.Calculator = new CountSummaryCalculator();
                        break;
                }
            }
        }

        public string Alias
        {
            get;
            set;
        }

        internal SummaryCalculator Calculator
        {
            get { return _calculator; }
            set { _calculator = value; }
        }

        public string CalculatorDisplayName
        {
            get { return _calculatorDisplayName; }
            set { _calculatorDisplayName = value; }
        }

        /// <summary>
        /// Equality uses field and operand only; alias and calculator are ignored.
        /// </summary>
        public override bool Equals(object other)
        {
            DataSourceSummaryDescription otherField = other as DataSourceSummaryDescription;
            if (otherField == null)
            {
                return base.Equals(other);
            }

            return otherField.Field == Field && otherField.Operand == Operand;
        }

        [TSSuppressWidgetMember]
        public override int GetHashCode()
        {
            // Uses the same scheme as the sort description hash, with the operand's numeric value
            // in place of the direction.
            return (this.Field != null ? this.Field.GetHashCode() : 0) * 17 + (int)this.Operand;
        }

        public event ProvideCalculatorEventHandler ProvideCalculator;

        internal SummaryDescription DataSourceSummaryDesc 
        { 
            get
            {
                return _dataSourceSummaryDesc;
            }

            // Moves the subscription from the old linked description to the new one, so
            // ProvideCalculator is relayed only from the current link and never twice from one
            // description.
            set
            {
                SummaryDescription oldDesc = _dataSourceSummaryDesc;
                if (oldDesc != null)
                {
                    oldDesc.ProvideCalculator -= OnProvideCalculator;
                }
                _dataSourceSummaryDesc = value;
                if (_dataSourceSummaryDesc != null)
                {
                    _dataSourceSummaryDesc.ProvideCalculator += OnProvideCalculator;
                }
            }
        }

        [Unowned]
        private void OnProvideCalculator(object sender, ProvideCalculatorEventArgs e)
        {
            if (ProvideCalculator != null)
            {
                ProvideCalculator(this, e);
                this.Calculator = e.Calculator;
            }
        }
    }
}
