/*
 * Describes a query builder search value context. It holds the selected field as a nested
 * description, the selected condition as a string, and an Implicit value that the metadata types
 * as Unknown. Each setter reports its property name to MarkDirty.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class WebQueryBuilderSearchValueContextDescription : Description
	{
		#region Properties

		#region Type
		public virtual string Type { get { return "WebQueryBuilderSearchValueContext"; } }
		#endregion Type

		#region Implicit

		private object _implicit;

		/// <summary>
		/// [Type - object] Not Documented or supported
		/// </summary>
		[ClientName("implicit")]
		public object Implicit
		{
			get { return _implicit; }
			set
			{
				_implicit = value;
				MarkDirty("Implicit");
			}
		}
		#endregion Implicit

		#region SelectedField

		private WebFieldTypeDescription _selectedField;

		/// <summary>
		/// [Type - WebFieldTypeDescription] 
		/// </summary>
		[ClientName("selectedField")]
		public WebFieldTypeDescription SelectedField
		{
			get { return _selectedField; }
			set
			{
				_selectedField = value;
				MarkDirty("SelectedField");
			}
		}
		#endregion SelectedField

		#region SelectedCondition

		private string _selectedCondition;

		/// <summary>
		/// [Type - string] 
		/// </summary>
		[ClientName("selectedCondition")]
		public string SelectedCondition
		{
			get { return _selectedCondition; }
			set
			{
				_selectedCondition = value;
				MarkDirty("SelectedCondition");
			}
		}
		#endregion SelectedCondition

		#endregion Properties

		#region Interfaces

		#region IMarshalByValue
		/// <summary>
		/// Sets the by-value flag, and the metadata has a matching __marshalByValue entry. The
		/// alias equals that metadata's __qualifiedNameTS, QueryBuilderSearchValueContext, which is
		/// the Type string without its Web prefix.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "QueryBuilderSearchValueContext";
		#endregion IMarshalByValue

		#endregion Interfaces
	}
}
