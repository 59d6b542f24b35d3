using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// A settings object for the ColumnGroupBy Area in a XamPivotGrid.
    /// </summary>
    public class ColumnGroupBySettings : GroupBySettings
    {
        #region LevelStyles

        /// <summary>
        /// Gets or sets the styles for each level of the ColumnGroupBy area.
        /// </summary>
        public Collection<ColumnLevelStyle> LevelStyles
        {
            get
            {
                return _levelStyles;
            }
            set
            {
                // Only a different collection instance triggers a repaint. Adding items to the
                // current collection raises no notification.
                if (value != _levelStyles)
                {
                    _levelStyles = value;

                    if (Grid != null)
                        Grid.InvalidateScrollPanel();

                    OnPropertyChanged("LevelStyles");
                }
            }
        }

        /// <summary>
        /// Returns the style of the first entry whose Level matches. It returns null when no entry
        /// matches, and the Hierarchy value is not compared. Throws if LevelStyles was set to null.
        /// </summary>
        internal Style GetStyleForLevel(Int32 level)
        {
            foreach (var levelStyle in LevelStyles)
            {
                if (levelStyle.Level == level)
                {
                    return levelStyle.Style;
                }
            }

            return null;
        }

        #endregion //LevelStyles	
    
        #region Members

        Collection<ColumnLevelStyle> _levelStyles = new Collection<ColumnLevelStyle>();

        #endregion //Members			
    }

    /// <summary>
    /// Maps one zero-based column group level to a header style. The style can be written in XAML
    /// as the element content.
    /// </summary>
    [ContentProperty("Style")]
    public class ColumnLevelStyle
    {
        #region Style

        /// <summary>
        /// Gets or sets the style which should be applied to the column header presenter in the specified level.
        /// </summary>
        public Style Style { get; set; }

        #endregion //Style	
    
        #region Hierarchy

        /// <summary>
        /// Hierarchy in which there are multiple levels
        /// </summary>
        public String Hierarchy { get; set; }

        #endregion //Hierarchy

        #region Level

        /// <summary>
        /// The zero based index of the level the specified style will apply to.
        /// </summary>
        public Int32 Level { get; set; }

        #endregion //Level			
    }
}
