/*
 * Builds the list of parameter labels, or the parameter count, for a conjoint model from each
 * attribute's coding method and the model's interaction pairs. All three static methods make the
 * same two passes over the IAttributeModel. The first pass covers main effects in attribute order
 * and skips FixedCoding attributes. The second covers interactions in pair order, crossing the
 * entries of the pair's two attributes. The methods differ in how many entries Dummy and price
 * attributes yield and in which coding methods throw NotImplementedException; a requested screener
 * entry is appended after everything else.
 */
using System;
using System.Collections.Generic;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.ACBC
{
    public static class Build
    {
        /// <summary>
        /// Returns labels for the reduced coding, where Dummy and EffectsCenter attributes drop one
        /// level, so an n-level attribute gives n-1 labels. Example: a Dummy attribute with levels
        /// A, B, C, D yields A, B, C; a 3-level EffectsCenter attribute labelled Size yields
        /// Size_1, Size_2.
        /// </summary>
        public static IEnumerable<string> GetParameterLabels(IAttributeModel modelinfo, IEnumerable<OmittedLevelOption> omissions, bool includescreener)
        {
            var labels = new List<string>();
            for (var attribute = 0; attribute < modelinfo.AttributeCount; attribute++)
            {
                var codingMethod = modelinfo.GetAttributeCodingMethod(attribute);
                switch (codingMethod)
                {
                    // FixedCoding attributes contribute no parameter and no label.
                    case AttributeCodingMethod.FixedCoding:
                        continue;

                    case AttributeCodingMethod.Dummy:
                        // The bound stops one short of the level count, so the last level gets no
                        // label and a one-level attribute adds nothing.
                        for (var level = 0; level < modelinfo.GetAttributeLevelCount(attribute) - 1; level++)
                            labels.Add(modelinfo.GetAttributeLevelLabel(attribute, level));
                        break;

                    // EffectsEdges and General attributes are carried by a single parameter,
                    // labelled with the attribute's own label rather than a level label.
                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.General:
                        labels.Add(modelinfo.GetAttributeLabel(attribute));
                        break;

                    case AttributeCodingMethod.EffectsCenter:
                        // Suffixes are one-based: level index 0 produces the suffix _1.
                        for (var level = 0; level < modelinfo.GetAttributeLevelCount(attribute) - 1; level++)
                            labels.Add(string.Format("{0}_{1}", modelinfo.GetAttributeLabel(attribute), level + 1));
                        break;

                    // Piecewise coding has no label scheme here, so a model that uses it for any
                    // attribute makes the method throw.
                    case AttributeCodingMethod.Piecewise:
                        throw new NotImplementedException();
                }
            }
            // Interaction labels follow all main-effect labels, one block per pair in the model's
            // interaction order.
            for (var pair = 0; pair < modelinfo.InteractionCount; pair++)
            {
                int first = 0, second = 0;
                // GetInteraction writes the two attribute indices of this pair into first and
                // second through the ref arguments.
                modelinfo.GetInteraction(pair, ref first, ref second);
                var firstLabels = new List<string>();
                var codingMethod = modelinfo.GetAttributeCodingMethod(first);
                switch (codingMethod)
                {
                    case AttributeCodingMethod.Dummy:
                        for (var level = 0; level < modelinfo.GetAttributeLevelCount(first) - 1; level++)
                            firstLabels.Add(modelinfo.GetAttributeLevelLabel(first, level));
                        break;

                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.General:
                        firstLabels.Add(modelinfo.GetAttributeLabel(first));
                        break;

                    // Unlike the main-effect pass, EffectsCenter also throws when it appears in an
                    // interaction.
                    case AttributeCodingMethod.Piecewise:
                    case AttributeCodingMethod.EffectsCenter:
                        throw new NotImplementedException();

                    // A FixedCoding side leaves its list empty, so the cross product below adds no
                    // labels for this pair.
                    case AttributeCodingMethod.FixedCoding:
                        break;
                }
                var secondLabels = new List<string>();
                codingMethod = modelinfo.GetAttributeCodingMethod(second);
                switch (codingMethod)
                {
                    case AttributeCodingMethod.Dummy:
                        for (var level = 0; level < modelinfo.GetAttributeLevelCount(second) - 1; level++)
                            secondLabels.Add(modelinfo.GetAttributeLevelLabel(second, level));
                        break;

                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.General:
                        secondLabels.Add(modelinfo.GetAttributeLabel(second));
                        break;

                    case AttributeCodingMethod.Piecewise:
                    case AttributeCodingMethod.EffectsCenter:
                        throw new NotImplementedException();

                    case AttributeCodingMethod.FixedCoding:
                        break;
                }
                // The first attribute drives the outer loop. Example: a Dummy attribute with
                // levels A, B, C paired with a General attribute Price gives "A x Price" and then
                // "B x Price".
                for (var i = 0; i < firstLabels.Count; i++)
                    for (var j = 0; j < secondLabels.Count; j++)
                        labels.Add(string.Format("{0} x {1}", firstLabels[i], secondLabels[j]));
            }
            // The screener label NONE always comes last, after every interaction label.
            if (includescreener)
                labels.Add("NONE");
            return labels;
        }
        /// <summary>
        /// Makes the same two passes as GetParameterLabels, but Dummy attributes keep every level.
        /// A 4-level Dummy attribute gives 4 labels instead of 3, and a 3-level Dummy crossed with
        /// a General attribute gives 3 interaction labels instead of 2. EffectsCenter has no label
        /// form here and throws in both passes.
        /// </summary>
        public static IEnumerable<string> GetPartiallyExpandedParameterLabels(IAttributeModel modelinfo, IEnumerable<OmittedLevelOption> omissions, bool includescreener)
        {
            var labels = new List<string>();
            for (var attribute = 0; attribute < modelinfo.AttributeCount; attribute++)
            {
                var codingMethod = modelinfo.GetAttributeCodingMethod(attribute);
                switch (codingMethod)
                {
                    case AttributeCodingMethod.FixedCoding:
                        continue;

                    case AttributeCodingMethod.Dummy:
                        for (var level = 0; level < modelinfo.GetAttributeLevelCount(attribute); level++)
                            labels.Add(modelinfo.GetAttributeLevelLabel(attribute, level));
                        break;

                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.General:
                        labels.Add(modelinfo.GetAttributeLabel(attribute));
                        break;

                    case AttributeCodingMethod.Piecewise:
                    case AttributeCodingMethod.EffectsCenter:
                        throw new NotImplementedException();
                }
            }
            for (var pair = 0; pair < modelinfo.InteractionCount; pair++)
            {
                int first = 0, second = 0;
                modelinfo.GetInteraction(pair, ref first, ref second);
                var firstLabels = new List<string>();
                var codingMethod = modelinfo.GetAttributeCodingMethod(first);
                switch (codingMethod)
                {
                    case AttributeCodingMethod.Dummy:
                        for (var level = 0; level < modelinfo.GetAttributeLevelCount(first); level++)
                            firstLabels.Add(modelinfo.GetAttributeLevelLabel(first, level));
                        break;

                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.General:
                        firstLabels.Add(modelinfo.GetAttributeLabel(first));
                        break;

                    case AttributeCodingMethod.Piecewise:
                    case AttributeCodingMethod.EffectsCenter:
                        throw new NotImplementedException();

                    case AttributeCodingMethod.FixedCoding:
                        break;
                }
                var secondLabels = new List<string>();
                codingMethod = modelinfo.GetAttributeCodingMethod(second);
                switch (codingMethod)
                {
                    case AttributeCodingMethod.Dummy:
                        for (var level = 0; level < modelinfo.GetAttributeLevelCount(second); level++)
                            secondLabels.Add(modelinfo.GetAttributeLevelLabel(second, level));
                        break;

                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.General:
                        secondLabels.Add(modelinfo.GetAttributeLabel(second));
                        break;

                    case AttributeCodingMethod.Piecewise:
                    case AttributeCodingMethod.EffectsCenter:
                        throw new NotImplementedException();

                    case AttributeCodingMethod.FixedCoding:
                        break;
                }
                // Each pair adds firstLabels.Count times secondLabels.Count labels, with the
                // second attribute varying fastest.
                for (var i = 0; i < firstLabels.Count; i++)
                    for (var j = 0; j < secondLabels.Count; j++)
                        labels.Add(string.Format("{0} x {1}", firstLabels[i], secondLabels[j]));
            }
            if (includescreener)
                labels.Add("NONE");
            return labels;
        }

        /// <summary>
        /// Counts parameters in the fully expanded coding. Dummy and EffectsCenter attributes count
        /// one per level, and EffectsEdges, General and Piecewise attributes count one. The
        /// exception is the attribute whose index equals priceatt, which counts one per level.
        /// Unlike the label methods, nothing here throws for Piecewise or EffectsCenter.
        /// </summary>
        public static int GetExpandedParameterCount(IAttributeModel modelinfo, IEnumerable<OmittedLevelOption> omissions, bool includescreener, int priceatt)
        {
            var count = 0;
            for (var attribute = 0; attribute < modelinfo.AttributeCount; attribute++)
            {
                var codingMethod = modelinfo.GetAttributeCodingMethod(attribute);
                switch (codingMethod)
                {
                    case AttributeCodingMethod.FixedCoding:
                        continue;

                    // Example: a 4-level Dummy or EffectsCenter attribute adds 4.
                    case AttributeCodingMethod.Dummy:
                    case AttributeCodingMethod.EffectsCenter:
                        count += modelinfo.GetAttributeLevelCount(attribute);
                        break;

                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.General:
                    case AttributeCodingMethod.Piecewise:
                        // A 5-level General attribute adds 5 when it is the price attribute and 1
                        // otherwise. If priceatt matches no attribute index, every such attribute
                        // adds 1.
                        if (priceatt == attribute)
                            count += modelinfo.GetAttributeLevelCount(attribute);
                        else
                            count++;
                        break;
                }
            }
            // Each interaction pair adds the product of its two sides' counts, which use the same
            // rules as the main effects.
            for (var pair = 0; pair < modelinfo.InteractionCount; pair++)
            {
                int first = 0, second = 0;
                modelinfo.GetInteraction(pair, ref first, ref second);
                var firstcount = 0;
                var codingMethod = modelinfo.GetAttributeCodingMethod(first);
                switch (codingMethod)
                {
                    case AttributeCodingMethod.Dummy:
                    case AttributeCodingMethod.EffectsCenter:
                        firstcount += modelinfo.GetAttributeLevelCount(first);
                        break;

                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.Piecewise:
                    case AttributeCodingMethod.General:
                        if (priceatt == first)
                            firstcount += modelinfo.GetAttributeLevelCount(first);
                        else
                            firstcount++;
                        break;

                    // This continue applies to the enclosing for loop, so a FixedCoding attribute
                    // on either side skips the whole pair before count changes.
                    case AttributeCodingMethod.FixedCoding:
                        continue;
                }

                var secondcount = 0;
                codingMethod = modelinfo.GetAttributeCodingMethod(second);
                switch (codingMethod)
                {
                    case AttributeCodingMethod.Dummy:
                    case AttributeCodingMethod.EffectsCenter:
                        secondcount += modelinfo.GetAttributeLevelCount(second);
                        break;

                    case AttributeCodingMethod.EffectsEdges:
                    case AttributeCodingMethod.Piecewise:
                    case AttributeCodingMethod.General:
                        if (priceatt == second)
                            secondcount += modelinfo.GetAttributeLevelCount(second);
                        else
                            secondcount++;
                        break;

                    case AttributeCodingMethod.FixedCoding:
                        continue;
                }
                // Example: a 3-level Dummy attribute crossed with a non-price General attribute
                // adds 3 × 1 = 3. Crossed with a 4-level price attribute, it adds 3 × 4 = 12.
                count += firstcount * secondcount;
            }
            // One extra parameter for the screener, matching the NONE entry the label methods
            // append.
            if (includescreener)
                count++;
            return count;
        }
    }
}
