/*
 * Declares five data-free suppression markers and two data-free numeric-type markers, each usable
 * once on any target, plus four attributes that keep one constructor argument in a settable Value
 * property. Every class derives directly from System.Attribute, so a reflection lookup for one
 * type never returns another of them. All are hidden from editor browsing. Because attribute
 * arguments must be constants, any value passed through the Value attributes has to be a
 * compile-time string, bool or double.
 */
namespace System.Runtime.CompilerServices
{
	// SuppressWidgetMember, WFSuppressWidgetMember and JAVASuppressWidgetMember are the core's
	// (201), where the platform variants derive from SuppressWidgetMemberAttribute.

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class XamSuppressWidgetMemberAttribute : System.Attribute
	{
		public XamSuppressWidgetMemberAttribute() : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class XamiOSSuppressWidgetMemberAttribute : System.Attribute
	{
		public XamiOSSuppressWidgetMemberAttribute() : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class XamAndroidSuppressWidgetMemberAttribute : System.Attribute
	{
		public XamAndroidSuppressWidgetMemberAttribute() : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class XamWPSuppressWidgetMemberAttribute : System.Attribute
	{
		public XamWPSuppressWidgetMemberAttribute() : base()
		{
		}
	}


	/// <summary>
	/// Like the other suppression markers, this is its own type, so a member that should be hidden
	/// for several targets must carry each marker separately.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class XamWrapperSuppressWidgetMemberAttribute : System.Attribute
	{
		public XamWrapperSuppressWidgetMemberAttribute() : base()
		{
		}
	}


	/// <summary>
	/// AllowMultiple only stops this one type from being repeated, so nothing here prevents a
	/// member from carrying both this and the float marker.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class XamiOSTreatAsDoubleAttribute : System.Attribute
	{
		public XamiOSTreatAsDoubleAttribute() : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class XamiOSTreatAsFloatAttribute : System.Attribute
	{
		public XamiOSTreatAsFloatAttribute() : base()
		{
		}
	}
	
	/// <summary>
	/// Restricted to properties and enum declarations, once per target.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Enum, AllowMultiple = false)]
	public class XamiOSEnumNameAttribute : System.Attribute
	{
		/// <summary>
		/// Stores the argument unchanged, so a null or empty name is kept as given.
		/// </summary>
		public XamiOSEnumNameAttribute(string value)
		{
			Value = value;
		}

		public string Value { get; set; }
	}

	/// <summary>
	/// Only valid on properties; the string is kept exactly as passed, including null.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class WidgetDefaultStringAttribute : System.Attribute
	{
		public WidgetDefaultStringAttribute(string value)
		{
			Value = value;
		}

		public string Value { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class WidgetDefaultBooleanAttribute : System.Attribute
	{
		/// <summary>
		/// The bool constant is copied into Value.
		/// </summary>
		public WidgetDefaultBooleanAttribute(bool value)
		{
			Value = value;
		}

		public bool Value { get; set; }
	}

	/// <summary>
	/// The default is a compile-time double constant (NaN allowed), as attribute arguments require.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class WidgetDefaultNumberAttribute : System.Attribute
	{
		public WidgetDefaultNumberAttribute(double value)
		{
			Value = value;
		}

		public double Value { get; set; }
	}
}
