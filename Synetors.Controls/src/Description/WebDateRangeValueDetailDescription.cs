/*
 * Describes the detail of a date-range value as Start and End Dates, which are sent to the client
 * as start and end and call MarkDirty when set.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDateRangeValueDetailDescription : Description
	{
		public virtual string Type
		{
			get
			{
				return "WebDateRangeValueDetail";
			}
		}

		/// <summary>
		/// These private statics pair with the __marshalByValue key in this type's metadata, and
		/// the alias equals the DateRangeValueDetail name that metadata gives in __qualifiedNameTS.
		/// </summary>
		[DontObfuscate()]
		private static bool __marshalByValue = true;
		[DontObfuscate()]
		private static string __marshalByValueAlias = "DateRangeValueDetail";

		DateTime _start;

		[ClientName("start")]
		public DateTime Start
		{
			get
			{
				return _start;
			}
			set
			{
				_start = value;
				MarkDirty("Start");
			}
		}

		DateTime _end;

		[ClientName("end")]
		public DateTime End
		{
			get
			{
				return _end;
			}
			set
			{
				_end = value;
				MarkDirty("End");
			}
		}
	}
}
