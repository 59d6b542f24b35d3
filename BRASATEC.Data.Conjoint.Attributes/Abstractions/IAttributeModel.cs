using System.Collections.Generic;

namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// The attributes of a study, in order.
    /// </summary>
    public interface IAttributeTable : IReadOnlyList<Attribute>
    {
    }

    /// <summary>
    /// The attributes with the way each enters the utility model, and the interactions.
    /// Coded utilities are laid out attribute by attribute, then interaction by interaction.
    /// </summary>
    public interface IAttributeModel : IAttributeTable
    {
        IList<AttributeCodingMethod> AttributeCodingMethods { get; }

        IList<AttributeInteraction> Interactions { get; }
    }
}
