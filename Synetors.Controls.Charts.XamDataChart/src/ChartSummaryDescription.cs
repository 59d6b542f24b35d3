using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.DataSource;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A class that represents the summary description of a series in <see cref="XamDataChart"/>.
	/// </summary>
	[Widget]
	[TSEmitModuleDefinitions]
	[JsonAPIMarshalByValue]
	public class ChartSummaryDescription
	{
		private string _field;
		private DataSourceSummaryOperand _operand;
		private SummaryCalculator _calculator;
		private string _calculatorDisplayName;
        private SummaryDescription _dataSourceSummaryDesc;

		/// <summary>
		/// Creates a new instance of summary description
		/// </summary>
		public ChartSummaryDescription()
		{
		}

		/// <summary>
		/// Creates a new instance of summary description with the specified parameters.
		/// </summary>
		/// <param name="fld">The property to summarize.</param>
		public ChartSummaryDescription(string fld)
		{
			// Starts as a count summary, so a description built from a field alone summarises with
			// a count calculator unless Operand is changed later.
			Field = fld;
			Operand = DataSourceSummaryOperand.Count;
		}

		/// <summary>
		/// Creates a new instance of summary description with the specified parameters.
		/// </summary>
		/// <param name="fld">The property to summarize.</param>
		/// <param name="operand">The operand to summarize over <paramref name="fld"/>.</param>
		public ChartSummaryDescription(string fld, DataSourceSummaryOperand operand)
		{
			Field = fld;
			Operand = operand;
		}

		internal bool HasResolvedSchema 
		{ 
			get;
			set;
		}
		internal DataSourceSchemaPropertyType ResolvedPropertySchema 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Gets or sets the name of the summary target property or column.
		/// </summary>
		public string Field 
		{
			get
			{
				return _field;
			}
			set
			{
				_field = value;
			}
		}

		/// <summary>
		/// Gets or sets the summary operand.
		/// </summary>
		public DataSourceSummaryOperand Operand 
		{
			get
			{
				return _operand;
			}
			set
			{
				_operand = value;

				// Each known operand replaces Calculator with a fresh instance, so setting Operand
				// after assigning Calculator overwrites it. An operand not listed here leaves the
				// current Calculator in place.
				switch(_operand)
				{
				case DataSourceSummaryOperand.Min:
					Calculator = new MinSummaryCalculator();
					break;
				case DataSourceSummaryOperand.Max:
					Calculator = new MaxSummaryCalculator();
					break;
				case DataSourceSummaryOperand.Sum:
					Calculator = new SumSummaryCalculator();
					break;
				case DataSourceSummaryOperand.Average:
					Calculator = new AverageSummaryCalculator();
					break;
				case DataSourceSummaryOperand.Count:
					Calculator = new CountSummaryCalculator();
					break;
				}
			}
		}

		/// <summary>
		/// Gets or sets the alias name for the summary.
		/// </summary>
		public string Alias { get; set; }

		internal SummaryCalculator Calculator
		{
			get
			{
				return _calculator; 
			}
			set
			{
				_calculator = value;
			}
		}

		/// <summary>
		/// Gets or sets the calculator display name.
		/// </summary>
		public string CalculatorDisplayName
		{
			get
			{
				return _calculatorDisplayName;
			}
			set
			{
				_calculatorDisplayName = value;
			}
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="other">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		public override bool Equals(object other)
		{
			ChartSummaryDescription otherDesc = other as ChartSummaryDescription;
			if (otherDesc == null)
			{
				return base.Equals(other);
			}

			// Equality looks only at Field and Operand. Alias, Calculator and display name are
			// ignored, so two descriptions that differ only in those compare equal.
			return otherDesc.Field == this.Field &&
				otherDesc.Operand == this.Operand;
		}
		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
        [TSSuppressWidgetMember]
		public override int GetHashCode()
		{
			// A null Field falls back to the operand's hash, keeping the hash in line with Equals,
			// which treats two null fields as equal.
			if (this.Field == null)
			{
				return this.Operand.GetHashCode();
			}
			else
			{
				// With the enum as integer, for example a field hash of 10 and an operand value of
				// 3 give 10 * 17 + 3 = 173.
				return (this.Field.GetHashCode() * 17) + (int)this.Operand;
			}
		}

		/// <summary>
		/// Occurs when the calculator is being provided by the data source.
		/// </summary>
        public event ProvideCalculatorEventHandler ProvideCalculator;

        internal SummaryDescription DataSourceSummaryDesc
        {
            get
            {
                return _dataSourceSummaryDesc;
            }
            set
            {
                // Unhooks the handler from the previous data source description before attaching
                // the new one, so a replaced description no longer forwards calculator requests to
                // this object.
                var old = _dataSourceSummaryDesc;
                if (old != null)
                {
                    old.ProvideCalculator -= this.OnProvideCalculator;
                }
                _dataSourceSummaryDesc = value;
                if (_dataSourceSummaryDesc != null)
                {
                    _dataSourceSummaryDesc.ProvideCalculator += this.OnProvideCalculator;
                }
            }
        }

        [Unowned]
        private void OnProvideCalculator(object sender, ProvideCalculatorEventArgs e)
        {
            // The calculator is taken from the event data only when a handler is attached; without
            // one the current Calculator stays as it is.
            if (this.ProvideCalculator != null)
            {
                this.ProvideCalculator(this, e);
                // Reads the calculator after the handlers have run, so a handler can supply one by
                // setting it on the event data.
                this.Calculator = e.Calculator;
            }
        }
	}

	/// <summary>
	/// Collection of chart summary descriptions
	/// </summary>
	[Widget]
	[WidgetTreatAsCollection("Synetors.Controls.Charts.ChartSummaryDescription")]
	public class ChartSummaryDescriptionCollection : SyncableObservableCollection<ChartSummaryDescription, SummaryDescription>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ChartSummaryDescriptionCollection"/> class.
		/// </summary>
		public ChartSummaryDescriptionCollection()
			: base()
		{
			// Decides whether a chart description and a data source description already match,
			// comparing calculator instances by reference and requiring the stored link to be that
			// exact object.
			this.Compare = (s1, s2) =>
				s1.Field == s2.PropertyName &&
				s1.Operand == s2.Operand &&
				s1.Calculator == s2.Calculator &&
				s1.Alias == s2.Alias &&
                s1.DataSourceSummaryDesc == s2;

			// Operand is set before Calculator in the initializer, so the copied calculator
			// replaces the default one the Operand setter creates.
			this.CreateFrom = (s2) =>
				new ChartSummaryDescription(s2.PropertyName)
			{
				Operand = s2.Operand,
				Calculator = s2.Calculator,
				Alias = s2.Alias,
                DataSourceSummaryDesc = s2
			};

			// Builds the data source side from a chart description and records the link back, so
			// the chart description starts listening for calculator requests from it.
			this.CreateTo = (s1) =>
            {
                var toDesc = new SummaryDescription(s1.Field);
            // Operand is assigned before Calculator so that the chart description's calculator is
            // the one kept.
            toDesc.Operand = s1.Operand;
            toDesc.Calculator = s1.Calculator;
				toDesc.Alias = s1.Alias;
                s1.DataSourceSummaryDesc = toDesc;

				return toDesc;
            };
		}
	}
}
