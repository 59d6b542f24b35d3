using System;

namespace Synetors;

/// Interface representing error bar calculators.
public interface IErrorBarCalculator
{
    /// <summary>
    /// Gets the calculator type.
    /// </summary>
    /// <returns>The calculator type.</returns>
    ErrorBarCalculatorType GetCalculatorType();

    /// <summary>
    /// Gets the independent value.
    /// </summary>
    /// <returns>The independent value.</returns>
    double GetIndependentValue();

    /// <summary>
    /// Gets the deviation value.
    /// </summary>
    /// <param name="value">The value to use for the calculation.</param>
    /// <returns>The deviation value.</returns>
    double GetDependentValue(double value);

    /// <summary>
    /// Gets the fast item column associated with this calculator.
    /// </summary>
    /// <returns>The fast item column.</returns>
    IFastItemColumn<double> GetItemColumn();

    /// <summary>
    /// Event triggered when the calculator's value has changed.
    /// </summary>
    event EventHandler<EventArgs> Changed;

    /// <summary>
    /// Determines if the calculator has a constant position.
    /// </summary>
    /// <returns>True if the calculator has a constant position; otherwise, false.</returns>
    bool HasConstantPosition();

    /// <summary>
    /// Gets the position of the calculator.
    /// </summary>
    /// <returns>The position of the calculator.</returns>
    double GetPosition();
}
