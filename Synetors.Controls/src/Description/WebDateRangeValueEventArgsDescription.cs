/*
 * Describes the arguments of a date-range value event as a single Detail object, which is sent to
 * the client as detail and calls MarkDirty when replaced.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDateRangeValueEventArgsDescription : Description
	{
		public virtual string Type
		{
			get
			{
				return "WebDateRangeValueEventArgs";
			}
		}

		/// <summary>
		/// The alias equals DateRangeValueEventArgs, the __qualifiedNameTS name in this type's
		/// metadata, which also carries __marshalByValue.
		/// </summary>
		[DontObfuscate()]
		private static bool __marshalByValue = true;
		[DontObfuscate()]
		private static string __marshalByValueAlias = "DateRangeValueEventArgs";

		WebDateRangeValueDetailDescription _detail;

		[ClientName("detail")]
		public WebDateRangeValueDetailDescription Detail
		{
			get
			{
				return _detail;
			}
			set
			{
				_detail = value;
				MarkDirty("Detail");
			}
		}
	}
}
