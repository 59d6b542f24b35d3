using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class representing the type ThisYearExpressionDescription description.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class ThisYearExpressionDescription : WrapperExpressionDescription
	{

		/// <summary>
		/// Gets the type of the current description."
		/// </summary>
		public override string Type { get { return "ThisYearExpression"; } }

		/// <summary>
		/// Creates a new ThisYearExpressionDescription
		/// </summary>
		public ThisYearExpressionDescription() : base() { }

		/// <summary>
		/// This flag and alias are read by name, so renaming them or their string values changes
		/// how ThisYearExpression is marshalled.
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ThisYearExpression";
	}
}
