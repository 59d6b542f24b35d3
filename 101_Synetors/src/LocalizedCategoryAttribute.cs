using System;

	/// <summary>
	/// Allows categories to be localized while maintaining syncronization with resource strings.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LocalizedCategoryAttribute"/> class.
		/// </summary>
		/// <param name="category">The category.</param>
		public LocalizedCategoryAttribute( string category ) :
			base( category )
		{
		}

		/// <summary>
		/// Gets the localized string.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		protected override string GetLocalizedString( string value )
		{
			// Skips customized strings so categories always come straight from the resource files,
			// for either the given or the current UI culture.
			return SR.GetUncustomizedString( null, value );
		}
	}
