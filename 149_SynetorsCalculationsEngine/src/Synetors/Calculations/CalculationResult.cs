/*
 * Holds the outcome of a calculation: the engine value plus any error resolved from it, exposed as
 * Value, IsError and ErrorText. The internal CalculationValue setter is the only place the state
 * changes. It caches the resolved error alongside the value and raises change notifications only
 * for the derived properties whose observed result differs. Value goes through the virtual
 * GetValue, so subclasses can change what is reported without touching the stored value.
 */
using Synetors.Collections;
using Synetors.Calculations.Engine;

namespace Synetors.Calculations
{
    /// <summary>
    /// Class represent results of the Calculation
    /// </summary>
    public class CalculationResult : PropertyChangeNotifier
    {
		/// <summary>
		/// Stored engine value; _error below is derived from it in the setter and must stay in step
		/// with it.
		/// </summary>
		private Synetors.Calculations.Engine.CalculationValue _value;
		private Synetors.Calculations.Engine.CalculationErrorValue _error;

		#region Constructors

		/// <summary>
		/// Synetors.Calculations.CalculationResult default constructor.
		/// </summary>
		public CalculationResult()
		{
		}
		#endregion //Constructors

		#region Properties

        #region Public Properties

        #region CalculationValue

        /// <summary>
        /// Gets the underlying calculation value of this <see cref="CalculationResult"/>.
        /// </summary>
        public Synetors.Calculations.Engine.CalculationValue CalculationValue
		{
			get { return this._value; }
			internal set
			{
				// Casting to object forces a reference comparison that bypasses any overloaded
				// equality; assigning the same instance again does nothing and raises no events.
				if ((object)this._value != (object)value)
				{                    
                    // The old value is read through Value, and so through the virtual GetValue, so
                    // the change test compares what a subclass actually reports.
                    object oldValue = this.Value;
					this._value = value;
                    bool valueChanged = !Utils.AreSameTypeAndEqual(oldValue, this.Value);

                    // The error comes from the resolved value; it is null when the new value is
                    // null or resolves to something that is not an error.
                    Synetors.Calculations.Engine.CalculationErrorValue newErrorValue = value != null ? value.GetResolvedValue() as Synetors.Calculations.Engine.CalculationErrorValue : null;

                    // IsError changes only when error presence flips; replacing one error with
                    // another raises ErrorText if the message differs, but not IsError.
                    bool isErrorChanged = ((null == _error) != (null == newErrorValue));
                    bool errorMessageChanged = GetErrorMessage(_error) != GetErrorMessage(newErrorValue);
                    _error = newErrorValue;

					// CalculationValue is raised whenever the instance changes, before the
					// dependent properties.
					this.RaisePropertyChangedEvent("CalculationValue");

                    if (valueChanged)
                        RaisePropertyChangedEvent("Value");

                    if (isErrorChanged)
                        this.RaisePropertyChangedEvent("IsError");

                    if (errorMessageChanged)
                        this.RaisePropertyChangedEvent("ErrorText");
				}
			}
		}
        #endregion //CalculationValue

        #region ErrorText

        /// <summary>
        /// Gets the text the explains the error
        /// </summary>
        public string ErrorText
        {
            get 
            {
                if (this._error == null)
                    return null;

                return this._error.Message;
            }
        }
        #endregion //ErrorText	

        #region IsError

        /// <summary>
        /// Returns true if the calculation resulted in an error.
        /// </summary>
        public bool IsError
        {
            get
            {                
                return (null != this._error);
            }
        }
        #endregion //IsError	
        
        #region Value 
       
        /// <summary>
		/// Gets object value of this <see cref="CalculationResult"/>.
		/// </summary>
		public object Value
		{
			get
			{
                return this.GetValue();
			}
		}
        #endregion //Value	
        #endregion //Public Properties	        
		#endregion //Properties

		#region Methods

		/// <summary>
		/// Null-tolerant helper so the message comparison in the setter works when either side has
		/// no error.
		/// </summary>
		private static string GetErrorMessage(Synetors.Calculations.Engine.CalculationErrorValue val)
		{
			if (val == null)
				return null;
			return val.Message;
		}

        /// <summary>
        /// Returns null while no value has been assigned.
        /// </summary>
        internal virtual object GetValue()
        {
            if (this._value == null)
                return null;
            return this._value.Value;
        }

		#endregion //Methods

		#region Overrides

		#region ToString

		/// <summary>
		/// Returns a text representation of the calculation.
		/// </summary>
		/// <returns>A text representation of the calculation.</returns>
		public override string ToString()
		{
			// An unset result renders as an empty string rather than null.
			if (this._value == null)
				return string.Empty;
			
			return this._value.ToString();
		}
		#endregion //ToString	
    
		#endregion //Overrides		
    }
}
