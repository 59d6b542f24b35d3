using System;

namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// Says which operand applies to which property. Once sealed, every setter except Alias throws.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class SummaryDescription
    {
        #region Members

        private bool                    _sealed;
        private string                  _propertyName;
        private bool                    _shouldDisplay;
        private DataSourceSummaryOperand _operand;
        private SummaryCalculator       _calculator;

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="SummaryDescription"/>
        /// </summary>
        public SummaryDescription()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SummaryDescription"/>
        /// </summary>
        /// <param name="propertyName">The name of the property to use in the summary calculator.</param>
        /// <remarks>The calculator will default to <see cref="DataSourceSummaryOperand.Count"/></remarks>
        public SummaryDescription(string propertyName)
        {
            this.PropertyName = propertyName;
            // Count is chosen so a description made with only a property name still has a
            // calculator.
            this.Operand = DataSourceSummaryOperand.Count;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SummaryDescription"/>
        /// </summary>
        /// <param name="propertyName">The name of the property to use in the summary calculator.</param>
        /// <param name="operand">The operand to use in the summary calculator.</param>
        public SummaryDescription(string propertyName, DataSourceSummaryOperand operand)
        {
            this.PropertyName = propertyName;
            this.Operand = operand;
        }

        #endregion //Constructor

        #region Properties

        #region Public

        #region PropertyName

        /// <summary>
        /// Gets or sets the name of the property in an item from which the value will be used to calculate the summary.
        /// </summary>
        public string PropertyName
        {
            get { return _propertyName; }
            set
            {
                if (_sealed) throw new InvalidOperationException(new SRProvider().Object_Sealed);
                _propertyName = value;
            }
        }

        #endregion //PropertyName

        #region ShouldDisplay

        /// <summary>
        /// Gets/Sets whether the summary should be displayed in an UltraDataGrid/UltraDataBar
        /// </summary>
        public bool ShouldDisplay
        {
            get { return _shouldDisplay; }
            set
            {
                if (_sealed) throw new InvalidOperationException(new SRProvider().Object_Sealed);
                _shouldDisplay = value;
            }
        }

        #endregion //ShouldDisplay

        #region Operand

        /// <summary>
        /// Gets or sets the summary operand to use in the summary calculator.
        /// </summary>
        public DataSourceSummaryOperand Operand
        {
            get { return _operand; }
            set
            {
                if (_sealed) throw new InvalidOperationException(new SRProvider().Object_Sealed);
                _operand = value;

                // Setting the operand also replaces Calculator. Custom and any unlisted operand
                // leave the previous calculator in place.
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

        #endregion //Operand

        #region Alias

        /// <summary>
        ///  Gets or sets an optional alias to use in place of the property name, e.g. "MyPropertyMax".
        /// </summary>
        public string Alias
        {
            get;
            set;
        }

        #endregion //Alias

        #region Calculator

        /// <summary>
        /// The summary calculator associated with this description.
        /// </summary>
        public SummaryCalculator Calculator
        {
            get { return _calculator; }
            set
            {
                if (_sealed) throw new InvalidOperationException(new SRProvider().Object_Sealed);
                _calculator = value;
            }
        }

        #endregion //Calculator

        #endregion //Public

        #endregion //Properties

        #region Methods

        #region Public

        /// <summary>
        /// Determines whether the specified SummaryDescription is equal to the current SummaryDescription.
        /// </summary>
        /// <param name="other">The SummaryDescription to compare with the current SummaryDescription.</param>
        /// <returns>True if the specified Description is equal to the current Description and fased otherwise</returns>
        public override bool Equals(object other)
        {
            SummaryDescription desc = other as SummaryDescription;

            // Compared to anything that is not a SummaryDescription, this falls back to reference
            // equality, which is false for a non-null argument.
            if (desc == null)
                return base.Equals(other);

            // Alias, ShouldDisplay and Calculator are ignored, so two descriptions differing only
            // in those are equal.
            return (desc.PropertyName == this.PropertyName && desc.Operand == this.Operand);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            // Uses the same two fields as Equals. A null PropertyName hashes as zero.
            return (this.PropertyName == null ? 0 : this.PropertyName.GetHashCode()) * 17 + (int)this.Operand;
        }

        #endregion //Public

        #region Internal

        internal void Seal()
        {
            _sealed = true;
        }

        #endregion //Internal

        #region Private

        /// <summary>
        /// Returns the calculator from the last subscriber to set it, or null when no handler is
        /// attached.
        /// </summary>
        private SummaryCalculator NotifyProvideCalculator()
        {
            if (ProvideCalculator != null)
            {
                ProvideCalculatorEventArgs e = new ProvideCalculatorEventArgs();
                ProvideCalculator(this, e);
                return e.Calculator;
            }

            return null;
        }

        #endregion //Private
        #region Internal

        [System.Runtime.CompilerServices.JAVAClientNameAttribute("fetchCalculator")]
        [System.Runtime.CompilerServices.KotlinClientNameAttribute("fetchCalculator")]
        internal SummaryCalculator GetCalculator()
        {
            SummaryCalculator calculator=null;


			switch (_operand)
            {
                case DataSourceSummaryOperand.Min:
                    calculator = new MinSummaryCalculator();
                    break;
                case DataSourceSummaryOperand.Max:
					calculator = new MaxSummaryCalculator();
                    break;
                case DataSourceSummaryOperand.Sum:
	                calculator = new SumSummaryCalculator();
					break;
                case DataSourceSummaryOperand.Average:
					calculator = new AverageSummaryCalculator();
					break;
                case DataSourceSummaryOperand.Count:
                    calculator = new CountSummaryCalculator();
                    break;
                case DataSourceSummaryOperand.Custom:
                    // A Custom operand needs a ProvideCalculator handler; without one, or if it
                    // supplies none, this throws.
                    calculator = NotifyProvideCalculator();
                    if (calculator == null)
                        throw new ArgumentNullException("Calculator", "No custom calculator was provided.");
                    break;
            }



            // Null only for an operand not listed above.
            if (null != calculator)
                calculator.ShouldDisplay = this.ShouldDisplay;

            return calculator;
        }

        #endregion //Internal


        #endregion //Methods

        #region Events

		/// <summary>
		/// Occurs when [provide calculator].
		/// </summary>
        public event ProvideCalculatorEventHandler ProvideCalculator;
        
        #endregion //Events
    }
}
