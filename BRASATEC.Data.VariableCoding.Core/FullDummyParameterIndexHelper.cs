using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;

namespace BRASATEC.Data.VariableCoding.Core
{
    /// <summary>
    /// Finds where a level's own parameter sits in a utility vector that gives every level of an
    /// attribute its own term (written from its caller in the simulation search).
    /// </summary>
    public class FullDummyParameterIndexHelper
    {
        private readonly IAttributeModel _model;
        private readonly int[] _offsets;

        public FullDummyParameterIndexHelper(IAttributeModel model)
        {
            _model = model;
            _offsets = new int[model.Count];
            for (int a = 1; a < model.Count; a++)
            {
                _offsets[a] = _offsets[a - 1] + model.GetTermCount(a - 1);
            }
        }

        /// <summary>
        /// The index of the zero-based level of the attribute, or -1 when the attribute has no term
        /// per level.
        /// </summary>
        public int GetIndex(int attribute, int level)
        {
            if (_model.GetTermCount(attribute) != _model[attribute].Count || level < 0 || level >= _model[attribute].Count)
            {
                return -1;
            }

            return _offsets[attribute] + level;
        }
    }
}
