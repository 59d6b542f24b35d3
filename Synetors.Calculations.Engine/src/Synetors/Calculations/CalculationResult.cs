using Synetors.Calculations.Engine;

namespace Synetors.Calculations
{
	/// <summary>
	/// Encapsulates a result of a <see cref="CalculationExpressionReference"/>, <see cref="CalculationExpressionProvider"/> or <see cref="XamCalculationManager"/>. The encapsulated <see cref="CalculationValue"/> represents the value or error resulting from the calculation.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// Wrapper class that encapsulates a <see cref="CalculationValue"/> instance i.e. result of a calculation. The encapsulated <see cref="CalculationValue"/> instance represents the value or error type that was the result of a calculation.
	/// </para>
	/// <para class="note">
	/// <span class="label">Note:</span> <see cref="CalculationResult"/> is primarily used for binding within the <see cref="XamFormulaEditor"/> and can generally be ignored otherwise.
	/// </para>
	/// </remarks>
	public class CalculationResult : PropertyChangeNotifier
	{
		/// <summary>
		/// _error caches the resolved error of _value, so IsError and ErrorText need not re-resolve
		/// it. It also lets the setter compare the old and new error state.
		/// </summary>
		private CalculationValue _value;
		private CalculationErrorValue _error;

		/// <summary>
		/// Initializes a <see cref="CalculationResult"/> instance
		/// </summary>
		public CalculationResult()
		{
		}

		#region Properties (Public)

		#region CalculationValue

		/// <summary>
		/// Gets the underlying <see cref="CalculationValue"/> as a result of a calculation.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property exposes the encapsulated <see cref="CalculationValue"/> instance i.e. result of a calculation.
		/// </para>
		/// <para class="note">
		/// <span class="label">Note:</span> <see cref="CalculationResult"/> is primarily used for binding within the <see cref="XamFormulaEditor"/> and can generally be ignored otherwise.
		/// </para>
		/// </remarks>
		public CalculationValue CalculationValue
		{
			get { return _value; }
			internal set
			{
				// Assigning the same value raises no events.
				if (_value != value)
				{
					// The old Value must be read before _value is replaced. It goes through the
					// virtual GetValue, so a subclass filter applies to both sides of the
					// comparison.
					object oldValue = this.Value;
					_value = value;
					// The comparison is by type and equality, so a new CalculationValue holding an
					// equal value does not raise Value.
					bool valueChanged = !Utils.AreSameTypeAndEqual(oldValue, this.Value);
					// The error is taken from the resolved value, so a value that resolves to an
					// error counts as one.
					var newError = value != null ? value.GetResolvedValue() as CalculationErrorValue : null;
					// This tracks only whether an error is present. Replacing one error with
					// another raises no IsError.
					bool errorChanged = (_error == null) != (newError == null);
					// This must run before _error is overwritten. Messages are compared as
					// strings, so a different error with the same message raises no ErrorText.
					bool errorTextChanged = GetErrorMessage(_error) != GetErrorMessage(newError);
					_error = newError;
					// CalculationValue is always raised on a change, before the derived
					// properties.
					this.RaisePropertyChangedEvent("CalculationValue");
					if (valueChanged)
					{
						this.RaisePropertyChangedEvent("Value");
					}
					if (errorChanged)
					{
						this.RaisePropertyChangedEvent("IsError");
					}
					if (errorTextChanged)
					{
						this.RaisePropertyChangedEvent("ErrorText");
					}
				}
			}
		}
		#endregion  //CalculationValue

		#region ErrorText

		/// <summary>
		/// Gets the error message in case the result of the calculation was an error otherwise this is <c>null</c>
		/// </summary>
		public string ErrorText
		{
			get
			{
				if (_error == null)
					return null;
				return _error.Message;
			}
		}
		#endregion //ErrorText

		#region IsError

		/// <summary>
		/// Indicates whether the calculation resulted in an error
		/// </summary>
		public bool IsError
		{
			get { return _error != null; }
		} 
		#endregion //IsError

		#region Value

		/// <summary>
		/// Gets the underlying value from the <see cref="CalculationValue"/>.
		/// </summary>
		public object Value { get { return this.GetValue(); } }
		#endregion //Value

		#endregion //Properties (Public)

		#region Methods (Private)

		#region GetErrorMessage

		/// <summary>
		/// A null-safe read, used for both the old and the new error.
		/// </summary>
		private static string GetErrorMessage(CalculationErrorValue val)
		{
			if (val == null)
				return null;
			return val.Message;
		}
		#endregion //GetErrorMessage

		#endregion //Methods (Private)

		#region Overrides

		#region GetValue

		/// <summary>
		/// Virtual so that InternalCalculationResult can hide errors from Value.
		/// </summary>
		internal virtual object GetValue()
		{
			if (_value == null)
				return null;
			return _value.Value;
		}
		#endregion //GetValue

		#region ToString

		/// <summary>
		/// Returns a textual representation of the value
		/// </summary>
		/// <returns>A textual representation including information on whether the value was or was not successfully calculated</returns>
		public override string ToString()
		{
			// With no value this returns an empty string, not null.
			if (_value == null)
				return string.Empty;
			return _value.ToString();
		}
		#endregion //ToString

		#endregion //Overrides
	}


	/// <summary>
	/// When _filterOutErrors is set, Value reports null for errors, while IsError and ErrorText
	/// still report them.
	/// </summary>
	internal class InternalCalculationResult : CalculationResult
	{
		private bool _filterOutErrors;

		private static string _ItemNotSetMsg;
		private static CalculationValue _ItemNotSetCalcValue;

		/// <summary>
		/// Initializes the <see cref="InternalCalculationResult"/>
		/// </summary>
		/// <param name="filterOutErrors"></param>
		internal InternalCalculationResult(bool filterOutErrors)
		{
			_filterOutErrors = filterOutErrors;
		}

		internal override object GetValue()
		{
			if (_filterOutErrors)
			{
				CalculationValue calcValue = this.CalculationValue;
				// With filtering on, a missing value and an error value both give null.
				if (calcValue == null || calcValue.IsError)
					return null;
			}

			return base.GetValue();
		}

		internal bool FilterOutErrors
		{
			get { return _filterOutErrors; }
			set
			{
				if (value != _filterOutErrors)
				{
					_filterOutErrors = value;
					CalculationValue cv = this.CalculationValue;
					// Toggling the filter only changes what Value returns for an error value, so
					// Value is raised only in that case.
					if (cv != null && cv.IsError)
						this.OnPropertyChanged("Value");
				}
			}
		}

		internal static CalculationValue ItemNotSetCalcValue
		{
			get
			{
				// The message is fetched on every access. The cached value is rebuilt whenever the
				// message text differs from the one it was built with.
				string notSetMsg = SRUtil.GetString("SourceItemNotSpecified");
				if (_ItemNotSetMsg == null || _ItemNotSetMsg != notSetMsg)
				{
					_ItemNotSetMsg = notSetMsg;
					_ItemNotSetCalcValue = null;
				}

				// Otherwise the same shared instance is returned to every caller.
				if (_ItemNotSetCalcValue == null)
					_ItemNotSetCalcValue = new CalculationValue(new CalculationErrorValue(CalculationErrorCode.NA, _ItemNotSetMsg));

				return _ItemNotSetCalcValue;
			}
		}
	}
}
