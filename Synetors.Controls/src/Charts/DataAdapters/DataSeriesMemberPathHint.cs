namespace Synetors.Controls.Charts.DataAdapters
{
	using System;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// A more developent engagement scenario OO description of 
	///	various types of property names 
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class DataSeriesMemberPathHint
	{
		#region Public Properties

		/// <summary>
		/// A property name within the source data. Can be a direct property on 
		/// the source data or a relative path to a sub-object on a property
		/// of the source data.
		/// </summary>
		public String Path { get; set; }

		public DataSeriesIntent Intent { get; set; }

		#endregion

		/// <summary>
		/// Only Path and Intent are compared. Hints that differ only in LogarithmicSuggested count
		/// as equal.
		/// </summary>
		public override bool Equals(object other)
		{
			var otherHint = other as DataSeriesMemberPathHint;
			if(otherHint == null)
			{
				return false;
			}
			if(!String.Equals(this.Path, otherHint.Path))
			{
				return false;
			}
			if(this.Intent != otherHint.Intent)
			{
				return false;
			}
			return true;
		}

		public String ToString()
		{
			return Intent + " Path = '" + Path + "'";
		}
		#region Methods


		/// <summary>
		///replace path -- for overriding a property hint when you have the name of the path, directly.
		/// </summary>
		/// <param name="propName"></param>
		/// <param name="propFormat"></param>
		public void Update(string propName, string propFormat = null)
		{
			// When a format is given, each "NAME" in it is replaced with the property name.
			// Example: format "Item.NAME" with "Units" gives "Item.Units".
			Path = string.IsNullOrEmpty(propFormat) ? propName : propFormat.Replace("NAME", propName);
		}

		/// <summary>
		/// Only the first name is used. An empty array leaves Path as it was. A null array throws.
		/// </summary>
		public void Update(string[] propNames, string propFormat = null)
		{
			if (propNames.Length == 0)
			{
				return;
			}

			Update(propNames[0], propFormat);
		}

		#endregion

		#region Extra Hints -- these might need to be redone, but they seem useful. These have "common" derived properties of the hint process, that might be reserved for specific scenarios.


		/// <summary>
		/// ScatterAxisRule will pass this hint, where appropriate
		/// </summary>
		public bool LogarithmicSuggested { get; set; }


		#endregion

		#region Methods

		public bool HasPath()
		{
			return !String.IsNullOrEmpty(this.Path);
		}

		/// <summary>
		/// The clone copies all three properties, including LogarithmicSuggested, which Equals does
		/// not compare.
		/// </summary>
		public DataSeriesMemberPathHint Clone()
		{
			return new DataSeriesMemberPathHint
			{
				Intent = this.Intent,
				Path = this.Path,
				LogarithmicSuggested = this.LogarithmicSuggested
			};
		}

		#endregion
	}
}
