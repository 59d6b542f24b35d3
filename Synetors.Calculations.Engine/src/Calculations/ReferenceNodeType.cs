/*
 * The kinds of node in a reference tree: controls, named references and their groups, calculator
 * entries, and list calculations.
 */
namespace Synetors.Calculations
{
    public enum ReferenceNodeType
    {
        Control,
        NamedReferencesGroup,
        NamedReference,
        ControlsGroup,
        NamedReferencesAllGroup,
        NamedReferencesUnassignedGroup,
        NamedReferencesOtherGroup,
        Calculator,
        CalculatorCalculation,
        CalculatorItemProperty,
        ListCalculationsGroup
    }
}
