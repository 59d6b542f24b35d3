/*
 * Adds no members to SyncableObservableCollection, so all storage and change notification come
 * from that base type. Its items are SummaryDescription objects, whose Equals and GetHashCode use
 * only PropertyName and Operand. Any lookup that relies on Equals therefore treats two
 * descriptions as the same when they differ only in Alias, ShouldDisplay or Calculator.
 */
namespace Synetors.Controls.DataSource
{
     [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.XamWidgetAttribute(Markup = System.Runtime.CompilerServices.MarkupType.ObjectModelOnly)]
    [System.Runtime.CompilerServices.UwpWidgetAttribute(Markup=System.Runtime.CompilerServices.MarkupType.ObjectModelOnly)]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute(Markup = System.Runtime.CompilerServices.MarkupType.ObjectModelOnly)]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute(Markup = System.Runtime.CompilerServices.MarkupType.ObjectModelOnly)]
    [System.Runtime.CompilerServices.JAVAWidgetAttribute(Markup = System.Runtime.CompilerServices.MarkupType.ObjectModelOnly)]
    [System.Runtime.CompilerServices.TSIgnoreAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class SummaryDescriptionCollection : SyncableObservableCollection<SummaryDescription>
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="SummaryDescriptionCollection"/>
        /// </summary>
        public SummaryDescriptionCollection()
        {
        }
        #endregion //Constructor
    }
}
