using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class representing the type TodayExpressionDescription description.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class TodayExpressionDescription : WrapperExpressionDescription
	{

		/// <summary>
		/// Gets the type of the current description."
		/// </summary>
		public override string Type { get { return "TodayExpression"; } }

		/// <summary>
		/// Creates a new TodayExpressionDescription
		/// </summary>
		public TodayExpressionDescription() : base() { }

		/// <summary>
		/// Read by name; keep both fields and the alias equal to the Type string "TodayExpression".
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "TodayExpression";
	}
}
