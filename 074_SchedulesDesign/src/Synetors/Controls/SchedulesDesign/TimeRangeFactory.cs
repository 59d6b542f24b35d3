/*
 * Creates new items for property editors, building TimeRange directly and passing every other type
 * to the base NewItemFactory.
 */
using Synetors.Controls.Schedules;
using Microsoft.Windows.Design.PropertyEditing;
using System;

namespace Synetors.Controls.SchedulesDesign
{
	internal class TimeRangeFactory : NewItemFactory
	{
		public override object CreateInstance(Type type)
		{
			if (type == typeof(TimeRange))
				return new TimeRange();

			return base.CreateInstance(type);
		}
	}
}
