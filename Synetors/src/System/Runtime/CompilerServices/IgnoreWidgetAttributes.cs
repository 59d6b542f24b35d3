/*
 * Declares tag-style attribute classes derived from WidgetAttribute, all hidden from IntelliSense
 * by EditorBrowsable(Never). Each has a parameterless constructor, and many add an overload that
 * forwards one name string to the base. The classes named with IgnoreWidget carry an
 * AttributeUsage that admits the assembly and type declarations but no members.
 * TSIsCustomEventAttribute is restricted to events, and the remaining classes inherit their usage
 * from the base class. WFWidgetAttribute is the only one with state of its own, a boolean that
 * defaults to false.
 */
using System;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// No AttributeUsage here, so the valid targets and AllowMultiple come from WidgetAttribute's
	/// usage, because AttributeUsage is inherited by derived attribute classes; the same holds for
	/// each class below that declares none.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class TSIgnoreAttribute : WidgetAttribute
    {
        public TSIgnoreAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class SwiftIgnoreAttribute : WidgetAttribute
    {
        public SwiftIgnoreAttribute()
            : base()
        {
        }
    }

	/// <summary>
	/// Events only; applying it to a property or method fails to compile.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Event)]
    public class TSIsCustomEventAttribute : WidgetAttribute
    {
        public TSIsCustomEventAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSDontImportAttribute : WidgetAttribute
    {
        public TSDontImportAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class DartDontImportAttribute : WidgetAttribute
	{
		public DartDontImportAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class KotlinDontImportAttribute : WidgetAttribute
	{
		public KotlinDontImportAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class OBJCWidgetAttribute : WidgetAttribute
	{
		/// <summary>
		/// The parameterless form calls WidgetAttribute with no arguments, and the string form
		/// hands the name on unchanged; the platform widget attributes that follow repeat this pair
		/// of overloads.
		/// </summary>
		public OBJCWidgetAttribute()
            : base()
		{

		}
		public OBJCWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WFWidgetAttribute : WidgetAttribute
	{
		public WFWidgetAttribute()
            : base()
		{

		}
		public WFWidgetAttribute(string name)
            : base(name)
		{
		}

        /// <summary>
        /// Auto-property initialised to false; a use such as [WFWidget("Grid", IsLicensed = true)]
        /// runs the name constructor first, then the setter, leaving true.
        /// </summary>
        public bool IsLicensed { get; set; } = false;
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class XamWidgetAttribute : WidgetAttribute
	{
		public XamWidgetAttribute()
            : base()
		{

		}
		public XamWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class XamiOSWidgetAttribute : WidgetAttribute
	{
		public XamiOSWidgetAttribute()
            : base()
		{

		}
		public XamiOSWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class XamAndroidWidgetAttribute : WidgetAttribute
	{
		public XamAndroidWidgetAttribute()
            : base()
		{

		}
		public XamAndroidWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class XamWrapperWidgetAttribute : WidgetAttribute
	{
		public XamWrapperWidgetAttribute()
            : base()
		{

		}
		public XamWrapperWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	/// <summary>
	/// The target list covers the assembly and every type kind but no members, so [assembly:
	/// UnoIgnoreWidget] compiles while placing it on a property does not; AllowMultiple stays
	/// false, so it appears at most once per target.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public class UnoIgnoreWidgetAttribute : WidgetAttribute
	{
		public UnoIgnoreWidgetAttribute()
            : base()
		{

		}
	}

	/// <summary>
	/// Same target list and single-use rule as UnoIgnoreWidgetAttribute; the iOS, Android and
	/// wrapper variants below repeat it.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public class XamIgnoreWidgetAttribute : WidgetAttribute
	{
		public XamIgnoreWidgetAttribute()
            : base()
		{

		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public class XamiOSIgnoreWidgetAttribute : WidgetAttribute
	{
		public XamiOSIgnoreWidgetAttribute()
            : base()
		{

		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public class XamAndroidIgnoreWidgetAttribute : WidgetAttribute
	{
		public XamAndroidIgnoreWidgetAttribute()
            : base()
		{

		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public class XamWrapperIgnoreWidgetAttribute : WidgetAttribute
	{
		public XamWrapperIgnoreWidgetAttribute()
            : base()
		{

		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class UwpWidgetAttribute : WidgetAttribute
	{
		public UwpWidgetAttribute()
            : base()
		{

		}
		public UwpWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WpfWidgetAttribute : WidgetAttribute
	{
		public WpfWidgetAttribute()
            : base()
		{

		}
		public WpfWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	/// <summary>
	/// Shares the assembly-and-types target list of the other IgnoreWidget attributes, with no
	/// parameters and no stored value.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public class WpfIgnoreWidgetAttribute : WidgetAttribute
	{
		public WpfIgnoreWidgetAttribute()
            : base()
		{
		}
	}
}
