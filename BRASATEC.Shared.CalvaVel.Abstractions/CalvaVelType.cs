using System.ComponentModel;

namespace BRASATEC.Shared.CalvaVel.Abstractions
{
    /// <summary>
    /// The value types of the scripting language. A number is always a double: Number is the
    /// evaluator's word for the same type the type checker calls Decimal.
    /// </summary>
    public enum CalvaVelType
    {
        [Description("Void")]
        Void,
        [Description("Unverified")]
        Unverified,
        [Description("Number")]
        Decimal,
        [Description("Number")]
        Number = Decimal,
        [Description("String")]
        String,
        [Description("Boolean")]
        Boolean,
        [Description("Date")]
        Date,
        [Description("Unknown")]
        Unknown,
    }
}
