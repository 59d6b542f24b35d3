using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Data.Conjoint.Attributes.Core
{
    /// <summary>
    /// An attribute model built attribute by attribute. Each added attribute gets a coding
    /// entry (Categorical until set).
    /// </summary>
    public class AttributeModel : IAttributeModel
    {
        private readonly List<Attribute> _attributes = new List<Attribute>();
        private readonly List<AttributeCodingMethod> _codings = new List<AttributeCodingMethod>();
        private readonly List<AttributeInteraction> _interactions = new List<AttributeInteraction>();

        public AttributeModel() { }

        /// <summary>
        /// A model over the table's attributes; a table that is a model also gives its codings and
        /// interactions.
        /// </summary>
        public AttributeModel(IAttributeTable table)
        {
            foreach (var attribute in table)
                Add(attribute);

            if (table is IAttributeModel model)
            {
                for (int i = 0; i < model.Count; i++)
                    _codings[i] = model.AttributeCodingMethods[i];
                _interactions.AddRange(model.Interactions.Select(x => new AttributeInteraction(x.Attribute1, x.Attribute2)));
            }
        }

        public Attribute this[int index] => _attributes[index];

        public int Count => _attributes.Count;

        public IList<AttributeCodingMethod> AttributeCodingMethods => _codings;

        public IList<AttributeInteraction> Interactions => _interactions;

        public void Add(Attribute attribute)
        {
            _attributes.Add(attribute);
            _codings.Add(AttributeCodingMethod.Categorical);
        }

        public IEnumerator<Attribute> GetEnumerator()
        {
            return _attributes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
