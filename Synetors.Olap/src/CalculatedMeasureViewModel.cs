/*
 * Defines a calculated measure that serves both as a measure view model and as a data measure. It
 * builds its unique name once, in the constructor, from a parent unique name and the member name.
 * The short constructor makes a writable measure under "[Measures]".
 */
using System;

namespace Synetors.Olap
{
	public class CalculatedMeasureViewModel : CalculatedItemViewModel, IMeasureViewModel, Data.IMeasure
	{
		private string _uniqueName;

		public CalculatedMeasureViewModel(string memberName, string caption, string expression)
			: this(memberName, caption, expression, false, "[Measures]")
		{
		}

		public CalculatedMeasureViewModel(string memberName, string caption, string expression, bool isReadOnly,
		                                  string parentUniqueName = "[Measures]")
			: base(memberName, caption, expression, isReadOnly)
		{
			// For example, "[Measures]" and "Profit" give "[Measures].[Profit]". The member name
			// is bracketed exactly as passed.
			_uniqueName = string.Format("{0}.[{1}]", parentUniqueName, memberName);
		}

		public override string UniqueName
		{
			get { return _uniqueName; }
		}

		#region IMeasureViewModel implementation

		public IDataProvider DataProvider
		{
			get { throw new NotImplementedException(); }
		}

		public Data.IMeasure Measure
		{
			get { return this; }
		}

		public IFilterableMeasureViewModel FilterableMeasureViewModel
		{
			get { throw new NotImplementedException(); }
		}

		public IOlapViewModel ViewModel
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Measure returns this instance, so comparisons keyed on CompareKey match by the measure
		/// object itself.
		/// </summary>
		public override object CompareKey
		{
			get { return Measure; }
		}

		public string Description
		{
			get { throw new NotImplementedException(); }
		}

		public string GroupName
		{
			get { throw new NotImplementedException(); }
		}

		public AggregatorType AggregatorType { get; set; }

		#endregion IMeasureViewModel implementation
	}
}
