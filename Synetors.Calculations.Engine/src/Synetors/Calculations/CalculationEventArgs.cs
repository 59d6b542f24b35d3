namespace Synetors.Calculations
{
	using System;
	using System.Windows.Controls;
	using System.Windows;
	using Synetors.Calculations.Engine;

	/// <summary>
	/// Event data class for the <see cref="IDataSourceAdapter">IDataSourceAdapter</see>
	/// <see cref="IDataSourceAdapter.ItemPropertyChanged">ItemPropertyChanged</see> event.
	/// </summary>
	public class DataAccessErrorEventArgs : EventArgs
	{
		#region Member Variables

		private object _item;
		/// <summary>
		/// Meaningful only when _thrownDuringSet is true; for a failed get it carries no applied
		/// value.
		/// </summary>
		private object _value;
		private string _property;
		/// <summary>
		/// The only field a handler can change after construction, through ErrorMessage.
		/// </summary>
		private string _errorMessage;
		private bool _thrownDuringSet;
		private System.Exception _exception;


		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Internal, so only this assembly raises the event. The value argument matters only when
		/// thrownDuringSet is true.
		/// </summary>
		internal DataAccessErrorEventArgs(object item, string property, string errorMessage, bool thrownDuringSet, object value, System.Exception exception)
		{
			_item = item;
			_property = property;
			_exception = exception;
			_errorMessage = errorMessage;
			_thrownDuringSet = thrownDuringSet;
			_value = value;
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the Exception that has been thrown.
		/// </summary>
		public System.Exception Exception { get { return _exception; } }


		/// <summary>
		/// Gets or sets the error message to be displayed
		/// </summary>
		public string ErrorMessage { get { return _errorMessage; } set { _errorMessage = value; } }

		/// <summary>
		/// Gets the item whose data could not be accessed
		/// </summary>
		public object Item { get { return _item; } }

		/// <summary>
		/// Gets the name of the property that could not be accessed.
		/// </summary>
		public string Property { get { return _property; } }

		/// <summary>
		/// Indicates if the getter or the setter was called when the
		/// exception was thrown.
		/// </summary>
		public bool ThrownDuringSet { get { return _thrownDuringSet; } }

		/// <summary>
		/// Gets the value to be applied to the property. NOTE: will 
		/// be available only if <see cref="ThrownDuringSet"/> property
		/// returns true.
		/// </summary>
		public object Value { get { return _value; } }

		#endregion //Properties
	}

	/// <summary>
	/// Base class for the FormulaCalculationError, FormulaSyntaxError, and FormulaCircularityError
	/// events provided by members of this assembly.
	/// </summary>
	public abstract class FormulaErrorEventArgsBase : EventArgs
	{
		#region Member Variables

		/// <summary>
		/// Opaque here: whatever object the raiser passes to identify the formula's owner.
		/// </summary>
		private object context;
		/// <summary>
		/// Handlers may replace this through ErrorDisplayText; the value left after the event is
		/// the text substituted for the formula result.
		/// </summary>
		private string errorDisplayText;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes an <see cref="FormulaErrorEventArgsBase"/> instance.
		/// </summary>
		/// <param name="context">The <c>context</c> object identifying the
		/// object containing the formula. </param>
		/// <param name="errorDisplayText">The display text that will be
		/// substituted for the formula result.</param>
		protected FormulaErrorEventArgsBase(object context, string errorDisplayText)
		{
			this.context = context;
			this.errorDisplayText = errorDisplayText;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the <c>context</c> object for the formula that caused the error.
		/// </summary>
		public object Context
		{
			get { return this.context; }
		}
		/// <summary>
		/// Gets or sets the string to be displayed as the result of the formula.
		/// </summary>
		public string ErrorDisplayText
		{
			get 
			{
				return this.errorDisplayText;
			}
			set 
			{
				// No null or empty check: whatever a handler assigns is kept and shown as is.
				this.errorDisplayText = value; 
			}
		}

		#endregion //Properties
	}

	/// <summary>
	/// Event data class for the <see cref="IDataSourceAdapter">IDataSourceAdapter</see>
	/// <see cref="IDataSourceAdapter.FormulaCalculationError">FormulaCalculationError</see> event.
	/// </summary>
	public class FormulaCalculationErrorEventArgs : FormulaErrorEventArgsBase
	{
		#region Member Variables

		/// <summary>
		/// Starts as the value supplied by the raiser; a handler can replace it to change what the
		/// formula returns.
		/// </summary>
		private object errorValue;
		/// <summary>
		/// Read-only, so handlers can change the returned value and display text but not the error
		/// details.
		/// </summary>
		private CalculationErrorValue errorInfo;

		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Constructor -- for internal use only.
		/// </summary>
		public FormulaCalculationErrorEventArgs(object context, string errorDisplayText, object errorValue, CalculationErrorValue errorInfo)
			: base(context, errorDisplayText)
		{
			this.errorValue = errorValue;
			this.errorInfo = errorInfo;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets or sets the value returned from the formula on which the error occurred.  Defaults
		/// to the ErrorValue from the cell with the formula.  Changing this property allows you to
		/// change the value that is returned by the formula attached to the cell's value.
		/// </summary>
		public object ErrorValue
		{
			get 
			{
				return this.errorValue;
			}
			set 
			{
				this.errorValue = value;
			}
		}

		/// <summary>
		/// Gets the CalcErrorValue instance providing information about the reason(s) that the
		/// formula error occurred.
		/// </summary>
		public CalculationErrorValue ErrorInfo
		{
			get { return this.errorInfo; }
		}

		#endregion //Properties
	}

	/// <summary>
	/// Event data class for the <see cref="IDataSourceAdapter">IDataSourceAdapter</see>
	/// <see cref="IDataSourceAdapter.FormulaReferenceError">FormulaReferenceError</see> event.
	/// </summary>
	public class FormulaReferenceErrorEventArgs : FormulaCalculationErrorEventArgs
	{
		#region Constructor
		/// <summary>
		/// Constructor -- for internal use only.
		/// </summary>
		public FormulaReferenceErrorEventArgs(object context, string errorDisplayText, object errorValue, CalculationErrorValue errorInfo)
			: base(context, errorDisplayText, errorValue, errorInfo)
		{
		}
		#endregion //Constructor
	}

	/// <summary>
	/// Event data class for the <see cref="IDataSourceAdapter">IDataSourceAdapter</see>
	/// <see cref="IDataSourceAdapter.FormulaSyntaxError">FormulaSyntaxError</see> event.
	/// </summary>
	public class FormulaSyntaxErrorEventArgs : FormulaErrorEventArgsBase
	{
		#region Constructor
		/// <summary>
		/// Constructor -- for internal use only.
		/// </summary>
		public FormulaSyntaxErrorEventArgs(object context, string errorDisplayText)
			: base(context, errorDisplayText)
		{
		}
		#endregion //Constructor
	}

	/// <summary>
	/// Event data class for the <see cref="IDataSourceAdapter">IDataSourceAdapter</see>
	/// <see cref="IDataSourceAdapter.FormulaCircularityError">FormulaCircularityError</see> event.
	/// </summary>
	public class FormulaCircularityErrorEventArgs : FormulaErrorEventArgsBase
	{
		#region Member Variables

		/// <summary>
		/// The true initializer is always overwritten, since the only constructor assigns this
		/// field. It documents the default named in the property summary.
		/// </summary>
		private bool displayErrorMessage = true;
		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Constructor -- for internal use only.
		/// </summary>
		public FormulaCircularityErrorEventArgs(object context, string errorDisplayText, bool displayErrorMessage)
			: base(context, errorDisplayText)
		{
			// This is the raiser's initial choice. Handlers may set DisplayErrorMessage to false
			// to suppress the message.
			this.displayErrorMessage = displayErrorMessage;
		}
		#endregion //Constructor

		#region Properties
		/// <summary>
		/// Determines whether or not an error message is displayed when the FormulaCircularityError event occurs.  Defaults to true...i.e., the StatusText is updated with the DisplayText.
		/// </summary>
		public bool DisplayErrorMessage
		{
			get { return displayErrorMessage; }
			set { displayErrorMessage = value; }
		}
		#endregion //Properties
	}

	/// <summary>
	/// Event data class for the <see cref="IDataSourceAdapter">IDataSourceAdapter</see>
	/// <see cref="IDataSourceAdapter.ValueDirtied">ValueDirtied</see> event.
	/// </summary>
	public class ValueDirtiedEventArgs : EventArgs
	{
		#region Member Variables

		private object context;
		/// <summary>
		/// The ValueChanged initializer is always replaced by the constructor argument; it only
		/// marks the default action.
		/// </summary>
		private ValueDirtiedAction action = ValueDirtiedAction.ValueChanged;
		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Constructor -- for internal use only.
		/// </summary>
		public ValueDirtiedEventArgs(object context, ValueDirtiedAction action)
		{
			// Passed through unchanged, so handlers can match it against the context object the
			// adapter holds.
			this.context = context;
			this.action = action;
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the <c>context</c> object from the <see cref="IDataSourceAdapter"/>.
		/// </summary>
		public object Context
		{
			get { return context; } 
		}
		/// <summary>
		/// Gets the action that occurred causing the ValueDirtied event.
		/// </summary>
		public ValueDirtiedAction Action
		{
			get { return action; }
		}
		#endregion //Properties
	}
}
