/*
 * Ties a formula string to its reference, participant and calculation manager, and can raise
 * PropertyChanged notifications.
 */
namespace Synetors.Calculations
{
    using Synetors.Calculations.Engine;
    using System.ComponentModel;

    public interface IFormulaProvider : INotifyPropertyChanged
    {
        ICalculationReference Reference { get; }

        ICalculationParticipant Participant { get; }

        ICalculationManager CalculationManager { get; }

        string Formula { get; set; }
    }
}
