/*
 * Describes a date range as two Date properties, sent to the client as start and end. Each setter
 * stores the value and then calls MarkDirty with the property name, which is also its metadata
 * key.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontHide()]
	[DontObfuscate()]
	public class WebDateRangeValueDescription : Description
	{
		public virtual string Type
		{
			get
			{
				return "WebDateRangeValue";
			}
		}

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
