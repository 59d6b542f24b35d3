/*
 * Keeps data-source summary descriptions in sync with SummaryDescription objects and links each
 * pair, so calculator requests on the SummaryDescription reach the data-source description.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
    [Widget]
    [WidgetTreatAsCollection("Synetors.Controls.DataSource.DataSourceSummaryDescription")]
    public class DataSourceSummaryDescriptionCollection
        : SyncableObservableCollection<DataSourceSummaryDescription, SummaryDescription>
    {
        public DataSourceSummaryDescriptionCollection()
            : base()
        {
            // Items match only when field, operand, calculator, alias and the link all agree, so a
            // pair counts as matching only after CreateFrom or CreateTo has linked them.
            this.Compare = (s1, s2) => 
            {
                return s1.Field == s2.PropertyName
                    && s1.Operand == s2.Operand
                    && s1.Calculator == s2.Calculator
                    && s1.Alias == s2.Alias
                    && s1.DataSourceSummaryDesc == s2;
            };

            // The constructor first sets Count, then the initializer sets the real operand, and
            // the copied calculator then replaces the one the operand setter built.
            this.CreateFrom = (s2) => new DataSourceSummaryDescription(s2.PropertyName)
            {
                Operand = s2.Operand,
                Calculator = s2.Calculator,
                Alias = s2.Alias,
                DataSourceSummaryDesc = s2
            };
            // Also links the source to the new description, so later Compare calls on this pair
            // see the link.
            this.CreateTo = (s1) =>
            {
                SummaryDescription newDescription = new SummaryDescription(s1.Field);
                newDescription.Operand = s1.Operand;
                newDescription.Calculator = s1.Calculator;
                newDescription.Alias = s1.Alias;
                s1.DataSourceSummaryDesc = newDescription;
                return newDescription;
            };
        }
    }
}
