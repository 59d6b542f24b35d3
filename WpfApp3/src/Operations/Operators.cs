/*
 * Builds the list of operations allowed for an operand type. Strings get equality and substring
 * tests, numbers and dates get equality and ordering, and bools and enums get equality only. As an
 * ObservableCollection, the list can be bound directly to a view.
 */
using System;
using System.Collections.ObjectModel;

namespace WpfApp3.Operations
{
    public enum OperatorType
    {
        String,
        Int,
        Double,
        Bool,
        DateTime,
        Enum
    }

    public class Operators : ObservableCollection<Operation>
    {
        /// <summary>
        /// The order of the Add calls is the display order. Each call creates fresh Operation
        /// instances, so two lists never share an object.
        /// </summary>
        public Operators(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.String:
                    Add(new EqualOperation());
                    Add(new NotEqualOperation());
                    Add(new ContainsOperation());
                    Add(new EndsWithOperation());
                    Add(new StartsWithOperation());
                    break;
                case OperatorType.Int:
                case OperatorType.Double:
                case OperatorType.DateTime:
                    Add(new EqualOperation());
                    Add(new NotEqualOperation());
                    Add(new GreaterThanOperation());
                    Add(new GreaterThanOrEqualOperation());
                    Add(new LessThanOperation());
                    Add(new LessThanOrEqualOperation());
                    break;
                case OperatorType.Bool:
                case OperatorType.Enum:
                    Add(new EqualOperation());
                    Add(new NotEqualOperation());
                    break;
                default:
                    // This is reached for values outside the enum, e.g. (OperatorType)99, which
                    // throws instead of returning an empty list.
                    throw new ArgumentOutOfRangeException(nameof(operatorType), operatorType, null);
            }
        }
    }
}
