/*
 * Describes the arguments of a grid summary-descriptions-changed event as one array of column
 * summary descriptions. The setter stores the array and passes SummaryDescriptions to MarkDirty,
 * the same key the metadata class uses.
 */
using System;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

#region Synetors Namespaces
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public  class GridSummaryDescriptionsChangedEventArgsDescription : Description
    {
        #region Properties
        public virtual string Type
        {
            get
            {
                return "GridSummaryDescriptionsChangedEventArgs";
            }
        }

        /// <summary>
        /// Null until assigned; the array is kept by reference, not copied.
        /// </summary>
        private  ColumnSummaryDescriptionDescription[] _summaryDescriptions;
        [ClientName("summaryDescriptions")]
        public  ColumnSummaryDescriptionDescription[] SummaryDescriptions
        {
            get 
            { 
                return _summaryDescriptions; 
            }
            set 
            {
                _summaryDescriptions = value;
                MarkDirty("SummaryDescriptions");
            }
        }


        #endregion //Properties
    }
}
