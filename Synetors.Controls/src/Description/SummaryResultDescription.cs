using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Defines the description of type embedded in Synetors.Controls.DataVisualization
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class SummaryResultDescription : Description
    {
      /// <summary>
      /// Each field is written only through its property setter, which also records the property
      /// name as dirty.
      /// </summary>
      private string _groupKeyRef;
      private object _value;
      private int _summaryIndex;            
      
            /// <summary>
            /// Gets the type name of the WidgetDescription.
            /// </summary>
            public virtual string Type { get { return "SummaryResult" ;} }
      
      /// <summary>
      /// Initializes a new instance of the SummaryResultDescription class.
      /// </summary>
      public SummaryResultDescription()
          : base() { }
      
      #region Properties
      
          /// <summary>
          /// Gets or sets the GroupKeyRef of the SummaryResultDescription.
          /// </summary>
          [ClientName("groupKeyRef")]
          public string GroupKeyRef
          {
            get { return _groupKeyRef; }
            set {
              _groupKeyRef = value;            
              // Records the change even when the new value equals the old one, because the setter
              // does not compare values.
              MarkDirty("GroupKeyRef");
            }
          }
      
          /// <summary>
          /// Gets or sets the Value of the SummaryResultDescription.
          /// </summary>
          [ClientName("value")]
          public object Value
          {
            get { return _value; }
            set {
              _value = value;            
              // Any object is accepted, including null; its metadata signature is "Unknown", so
              // nothing narrows what may be stored.
              MarkDirty("Value");
            }
          }
      
          /// <summary>
          /// Gets or sets the SummaryIndex of the SummaryResultDescription.
          /// </summary>
          [ClientName("summaryIndex")]
          public int SummaryIndex
          {
            get { return _summaryIndex; }
            set {
              _summaryIndex = value;            
              // Zero is both the default and a valid index, so a value of zero only counts as set
              // if this setter was called.
              MarkDirty("SummaryIndex");
            }
          }
      #endregion Properties

      /// <summary>
      /// These static fields are only read by name from outside this class, so their names must
      /// stay stable.
      /// </summary>
      [DontObfuscateAttribute]
      private static bool __marshalByValue = true;
      [DontObfuscateAttribute]
      private static string __marshalByValueAlias = "DefaultSummaryResult";
    }
}
