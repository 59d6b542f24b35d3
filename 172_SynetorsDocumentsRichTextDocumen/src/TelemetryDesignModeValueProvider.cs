using System;
using System.Collections.Generic;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.PropertyEditing;
using System.Windows;

namespace Synetors.Documents.RichTextDocumentDesign
{
	/// <summary>
	/// Class that gets called each time a control gets instantiated at design-time and has a specific property value set.
	/// Used for telemetry to track at design-time if a specific control is being used or not and what properties are being
	/// modified. That information will be collected on the server.
	/// </summary>
	internal class TelemetryDesignModeValueProvider : DesignModeValueProvider
	{
		#region Fields.

		/// <summary>
		/// List of logged controls so we don't send duplicate events.
		/// </summary>
		private static HashSet<string> _loggedControls = new HashSet<string>();

		#endregion Fields.

		/// <summary>
		/// Method that gets called whenever a property is being modified. This code is called no matter if the property value has been
		/// changed via XAML or via the designer itself. This allows us to track which properties are being customized at design-time by the end user.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="identifier"></param>
		/// <param name="value"></param>
		/// <returns></returns>
        public override object TranslatePropertyValue(ModelItem item, PropertyIdentifier identifier, object value)
        {
			string controlName = item.ItemType.Name;
			// Reports at most once per control type name for the life of the process, whichever
			// property triggered the call.
			if (_loggedControls.Add(controlName))
			{
				Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "DesignModeValue " + controlName));
			}

			// The value is handed on untouched. Telemetry only observes it.
			return base.TranslatePropertyValue(item, identifier, value);
        }

		#region Class Constructors.
		/// <summary>
		/// This class is used to pickup the properties we are interested in tracking at design-time. See this page for more
		/// information on the DesignModeValueProvider: http://msdn.microsoft.com/en-us/library/ee513250.aspx.
		/// </summary>
		public TelemetryDesignModeValueProvider()
		{
			// For version 4.0 the property is registered against the reflected type, so nothing is
			// tracked unless Initialize found FrameworkElement first. Otherwise the type is named
			// by XAML namespace and name.
			if (IsVS2010)
			{
				if (FrameworkElementType != null)
					Properties.Add(FrameworkElementType, "Tag");
			}
			else
			{
				var tyId = new TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement");
				Properties.Add(tyId, "FlowDirection");
			}
		}
		#endregion Class Constructors.

		#region Static Constructors.
		private static readonly bool IsVS2010;

		static TelemetryDesignModeValueProvider()
		{
			try
			{
				var vsdt = typeof(Microsoft.Windows.Design.Features.FeatureAttribute).Assembly;
				var vsdtVer = vsdt.GetName().Version;
				// Only version 4.0 of the design assembly sets this flag. If the version cannot be
				// read, the 4.0 path is taken.
				IsVS2010 = vsdtVer.Major == 4 && vsdtVer.Minor == 0;
			}
			catch
			{
				IsVS2010 = true;
			}
		}
		#endregion Static Constructors.

		#region Static Methods

		internal static Type FrameworkElementType;

		/// <summary>
		/// Walks the base types and keeps the first class named FrameworkElement, matching the name
		/// only. Once the field is set, later calls do nothing.
		/// </summary>
		internal static void Initialize(Type type)
		{
			if (FrameworkElementType == null)
			{
				do
				{
					if (type.Name == "FrameworkElement")
						FrameworkElementType = type;
					type = type.BaseType;
				}
				while (type != null && FrameworkElementType == null);
			}
		}



		#endregion Static Methods
	}
}
