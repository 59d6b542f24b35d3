using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;

namespace Synetors.Documents.RichTextDocumentDesign
{
	/// <summary>
	/// Subclass of the CategoryAttribute that flags a request for the property categories to be sent to the server.
	/// The goal here is to track the different parts of a control that have been used and how often.
	/// </summary>
	internal class CategoryAttributeAnalytics : CategoryAttribute
	{

		#region Class Constructors.

		public CategoryAttributeAnalytics(string description, Assembly assembly, string control)
			: base(description)
		{
			this._assembly = assembly;
			this._control = control;
		}
		#endregion Class Constructors.

		#region Properties.

		private readonly Assembly _assembly;
		private readonly string _control;

		#endregion Properties.

		#region Overrides.

		/// <summary>
		/// Used as a set keyed by control name and shared by every instance.
		/// </summary>
		private static Dictionary<string, object> sentItems = new Dictionary<string, object>();

		/// <summary>
		/// Overridden so we can flag that we should submit anonymous data about a particular control.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		protected override string GetLocalizedString(string value)
		{
			// The localized text is taken first, so reporting never changes the category shown.
			string retVal = base.GetLocalizedString(value);

			// Only the first lookup for a control name sends a "Properties" report.
			if (!sentItems.ContainsKey(_control))
			{
				sentItems.Add(_control, null);
				Utility.SendWebRequest(new RequestData(_assembly, "Properties " + _control));
			}

			return retVal;

		}

		#endregion Overrides.
	}
}
