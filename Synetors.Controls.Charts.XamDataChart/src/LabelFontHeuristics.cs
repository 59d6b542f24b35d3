/*
 * Mutable holder of label sizing hints: height, an estimated widest-character width, a minimum
 * character count and a minimum width. Each starts as NaN until assigned, and a category-label
 * preference flag starts as false.
 */
using System;
using System.Windows;

namespace Synetors.Controls.Charts
{
    internal class LabelFontHeuristics
    {

        // this class holds font metrics for the various areas where labels appear.


        public LabelFontHeuristics() {

            LabelHeight = Double.NaN;
            LabelWidestCharacterGuess = Double.NaN;
            LabelMinimumDesiredCharacters = Double.NaN;
            LabelMinimumWidth = Double.NaN;
        }

        public Double LabelHeight { get; set; }
        public Double LabelWidestCharacterGuess { get; set; }
        public Double LabelMinimumDesiredCharacters { get; set; }
        public Double LabelMinimumWidth { get; set; }

        public bool PreferMoreCategoryLabels { get; set; }
    }
}
