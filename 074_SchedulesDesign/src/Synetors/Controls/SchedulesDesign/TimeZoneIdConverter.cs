using Synetors.Controls.Schedules;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.SchedulesDesign
{
	/// <summary>
	/// <see cref="TypeConverter"/> for <see cref="ScheduleTimeControlBase.TimeZoneId"/> that exposes
	/// the related <see cref="TimeZoneInfoProvider"/> as the standard values.
	/// </summary>
	internal class TimeZoneIdConverter : TypeConverter
	{
		#region Overrides

		#region GetStandardValues

		/// <summary>
		/// Returns whether the collection of standard values returned from <see cref="GetStandardValues"/>
		/// is a standard set retrieved from the related <see cref="TimeZoneInfoProvider"/>.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Always true, so the property grid shows a dropdown even when no control or connector
			// is selected.
			return true;
		}

		/// <summary>
		/// Returns the available time zones from the <see cref="TimeZoneInfoProvider"/> used
		/// by the <see cref="ScheduleControlBase.DataConnector"/> with which the currently
		/// selected instance of <see cref="ScheduleTimeControlBase"/> is associated.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			object instance = null != context ? context.Instance : null;

			ScheduleTimeControlBase timeControl = null != instance ? instance as ScheduleTimeControlBase : null;

			TimeZoneInfoProvider timeZoneInfo = null;

			// A data connector's resolved provider takes precedence; otherwise the edited instance
			// may itself be a provider.
			if (null != timeControl && null != timeControl.DataManager && null != timeControl.DataManager.DataConnector)
				timeZoneInfo = timeControl.DataManager.DataConnector.TimeZoneInfoProviderResolved;
			else
				timeZoneInfo = null != instance ? instance as TimeZoneInfoProvider : null;

			// Falls back to the default provider, so the list is never built from a null provider.
			if (null == timeZoneInfo)
				timeZoneInfo = Synetors.Controls.Schedules.TimeZoneInfoProvider.DefaultProvider;

			// Ids keep the provider's token order; an empty token list yields an empty dropdown.
			List<string> ids = new List<string>(timeZoneInfo.TimeZoneTokens.Count);

			foreach (TimeZoneToken info in timeZoneInfo.TimeZoneTokens)
				ids.Add(info.Id);

			return new StandardValuesCollection(ids);
		}

		/// <summary>
		/// Returns a value indicating whether the collection of standard values returned from GetStandardValues is an 
		/// exclusive list of possible values, using the related <see cref="TimeZoneInfoProvider"/> .
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Not exclusive, so the property grid still accepts an id typed by hand that is not
			// listed.
			return false;
		}

		#endregion //GetStandardValues

		#endregion //Overrides
	}
}
