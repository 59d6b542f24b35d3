using System;
using System.Runtime.CompilerServices;




namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class CellStyleRequestedEventArgsDescription : Description
    {
		private string _styleKey;
		private string _resolvedValueRef;
		private int _rowNumber;
		/// <summary>
		/// Used as the type name during serialization. It must equal the string that the metadata
		/// class registers, "CellStyleRequestedEventArgs".
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "CellStyleRequestedEventArgs";
			}
		}
		public CellStyleRequestedEventArgsDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'StyleKey'
		/// </summary>
		[ClientName("styleKey")]
		public string StyleKey
		{
			get
			{
				return _styleKey;
			}
			set
			{
				_styleKey = value;
				// Every setter marks its property dirty, even when the new value equals the old
				// one.
				MarkDirty("StyleKey");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'ResolvedValueRef'
		/// </summary>
		[ClientName("resolvedValueRef")]
		public string ResolvedValueRef
		{
			// This holds a reference string for the resolved value rather than the value itself;
			// its metadata kind is DataRef.
			get
			{
				return _resolvedValueRef;
			}
			set
			{
				_resolvedValueRef = value;
				MarkDirty("ResolvedValueRef");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'RowNumber'
		/// </summary>
		[ClientName("rowNumber")]
		public int RowNumber
		{
			get
			{
				return _rowNumber;
			}
			set
			{
				_rowNumber = value;
				MarkDirty("RowNumber");
			}
		}
    }
}
