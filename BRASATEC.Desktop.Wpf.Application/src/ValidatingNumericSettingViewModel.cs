/*
 * Wraps a numeric setting that is edited as text and validates it against optional bounds. Value
 * holds the raw text. Changing Value, DefaultValue, Min or Max reruns Validate, which parses the
 * text to T, checks the range, and stores the outcome in ValidatedValue and Error; IsValid reads
 * that stored Error. The IDataErrorInfo indexer also reruns Validate for any column name, so a
 * binding that reads it gets the current message. Only a change to Value invokes the valueChanged
 * callback.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Prism.Mvvm;

namespace BRASATEC.Desktop.Wpf.Application 
{
    [ExcludeFromCodeCoverage]
    public class ValidatingNumericSettingViewModel<T > : BindableBase, IDataErrorInfo where T : struct, IComparable<T>
    {
        private const string InvalidValueMessage = "Value is not valid.";
        private const string NoBlanksMessage = "Value cannot be blank.";

        private readonly bool _isNullable;
        private readonly Action _valueChanged;

        private string _value;
        private T? _defaultValue;
        private T? _min;
        private T? _max;

        public ValidatingNumericSettingViewModel(T? defaultValue, T? min, T? max, bool isNullable = false, Action valueChanged = null)
        {
            // Value is set before Min and Max, so the first validation runs without bounds. Each
            // later setter validates again; nullability is known before the first one.
            _isNullable = isNullable;
            Value = defaultValue?.ToString();
            DefaultValue = defaultValue;
            Min = min;
            Max = max;
            // Assigned last, so setting the initial Value above does not invoke the callback.
            _valueChanged = valueChanged;
        }

        #region Public Methods
        public bool IsValid => string.IsNullOrEmpty( Error );

        public T? ValidatedValue
        {
            get => _validatedValue;
            private set => _validatedValue = value;
        }

        public void ResetToDefault()
        {
            // Validate is called explicitly because when Value already holds the default text,
            // SetProperty reports no change and the setter skips validation.
            Value = DefaultValue?.ToString();

            Validate();
        }
        #endregion

        #region BindableBase Properties
        public string Value
        {
            get => _value;

            set
            {
                if (SetProperty(ref _value, value))
                {
                    Validate();

                    _valueChanged?.Invoke();
                }
            }
        }

        public T? DefaultValue
        {
            get => _defaultValue;
            set
            {
                if ( SetProperty( ref _defaultValue, value ) )
                {
                    Validate();
                }
            }
        }

        public T? Min
        {
            get => _min;
            set
            {
                if (SetProperty( ref _min, value ) )
                {
                    Validate();
                }
            }
        }

        public T? Max
        {
            get => _max;
            set
            {
                if (SetProperty( ref _max, value ) )
                {
                    Validate();
                }
            }
        }
        #endregion

        #region IDataErrorInfo
        public string this[string columnName] => Validate();

        private string _error;
        private T? _validatedValue;

        public string Error
        {
            get => _error;
            private set => _error = value;
        }

        private string Validate()
        {
            T? validatedValue = null;
            string error = null;

            // Blank text is an error unless the setting is nullable. A nullable blank passes, with
            // ValidatedValue left null.
            var blank = string.IsNullOrEmpty(Value);
            if (blank && !_isNullable)
            {
                error = NoBlanksMessage;
            }

            if (error == null && !blank)
            {
                T value = default;

                try
                {
                    // Convert.ChangeType parses with the current culture. Text that does not fit
                    // T, such as "1.5" or a number too large for int, throws and lands in the
                    // catch.
                    value = (T)Convert.ChangeType(Value, typeof(T));
                }
                catch
                {
                    error = InvalidValueMessage;
                }

                if (error == null)
                {
                    // Bounds are inclusive: with Min 1, the value 1 passes and 0 fails.
                    var minExceeded = Min.HasValue && value.CompareTo(Min.Value) < 0;
                    var maxExceeded = Max.HasValue && value.CompareTo(Max.Value) > 0;

                    // With both bounds set, either violation gives the combined message. For
                    // example, Min 1, Max 10 and "15" give "Value must be between 1 and 10."; with
                    // only Min 5, "3" gives "Value must be greater than 5.".
                    if ( Min.HasValue && Max.HasValue && (minExceeded || maxExceeded) )
                    {
                        error = $"Value must be between {Min.Value} and {Max.Value}.";
                    }
                    else if (error == null && minExceeded)
                    {
                        error = $"Value must be greater than {Min.Value}.";
                        validatedValue = null;
                    }
                    else if (error == null && maxExceeded)
                    {
                        error = $"Value must be less than {Max.Value}.";
                        validatedValue = null;
                    }
                    
                    if (error == null)
                    {
                        validatedValue = value;
                    }
                }
            }

            // ValidatedValue is null after any error or blank input, so it never holds a number
            // that failed parsing or the range check.
            ValidatedValue = validatedValue;
            Error = error;

            return error;
        }
        #endregion
    }
}
