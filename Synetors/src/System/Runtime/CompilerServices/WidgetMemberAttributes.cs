/*
 * Declares attribute families rooted in WidgetAttributeBase rather than WidgetAttribute.
 * MainWidgetAttribute keeps its name in its own Name property. The Java, Objective-C and JS
 * variants derive from it, so reflection that asks for MainWidgetAttribute also returns those
 * subclasses. SuppressWidgetMemberAttribute likewise anchors a set of subclasses that add no
 * members and are all allowed on every target. The three child-content attributes carry no
 * properties.
 */
using System;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Class)]
	public class MainWidgetAttribute : WidgetAttributeBase
	{
		/// <summary>
		/// Name is set to null explicitly, matching the property's default; both constructors call
		/// base() with no arguments because the name is kept locally.
		/// </summary>
		public MainWidgetAttribute()
            : base()
		{
			Name = null;
		}
		public MainWidgetAttribute(string name)
            : base()
		{
			Name = name;
		}

		/// <summary>
		/// Public auto-property, so [MainWidget(Name = "Grid")] sets the same value as
		/// [MainWidget("Grid")].
		/// </summary>
		public string Name
		{
			get;
			set;
		}
	}

	/// <summary>
	/// AttributeUsage is redeclared here; as a distinct type, this can sit on the same class as a
	/// MainWidgetAttribute despite AllowMultiple defaulting to false, and
	/// GetCustomAttributes(typeof(MainWidgetAttribute), true) would then report both.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Class)]
	public class JAVAMainWidgetAttribute : MainWidgetAttribute
	{
		public JAVAMainWidgetAttribute()
            : base()
		{
		}
		/// <summary>
		/// Passes the name to the MainWidgetAttribute constructor, so it ends up in Name.
		/// </summary>
		public JAVAMainWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Class)]
	public class OBJCMainWidgetAttribute : MainWidgetAttribute
	{
		public OBJCMainWidgetAttribute()
            : base()
		{
		}
		public OBJCMainWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Class)]
	public class JSMainWidgetAttribute : MainWidgetAttribute
	{
		public JSMainWidgetAttribute()
            : base()
		{
		}
		public JSMainWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	/// <summary>
	/// AttributeTargets.All admits any target; each subclass below restates the same usage.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class SuppressWidgetMemberAttribute : WidgetAttributeBase
	{
		public SuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class RevealSuppressWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public RevealSuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class JAVASuppressWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public JAVASuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class WFSuppressWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public WFSuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class OBJCSuppressWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public OBJCSuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class JSSuppressWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public JSSuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class JsonAPISuppressWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public JsonAPISuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	/// <summary>
	/// Derives from SuppressWidgetMemberAttribute like its neighbouring classes, so a reflection
	/// query for that base type matches it as well.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class BlazorIncludeWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public BlazorIncludeWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class BlazorSuppressWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public BlazorSuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class TestWrapperSuppressWidgetMemberAttribute : SuppressWidgetMemberAttribute
	{
		public TestWrapperSuppressWidgetMemberAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class BlazorSuppressWidgetAttribute : SuppressWidgetMemberAttribute
	{
		public BlazorSuppressWidgetAttribute()
            : base()
		{
		}
	}

	/// <summary>
	/// Targets everything; the string overload, like the parameterless one, calls base() with no
	/// arguments.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class ChildContentCollectionAttribute : WidgetAttributeBase
	{
		public ChildContentCollectionAttribute()
            : base()
		{
		}
		public ChildContentCollectionAttribute(string name)
            : base()
		{
		}
	}

	/// <summary>
	/// Derives directly from WidgetAttributeBase, not from ChildContentCollectionAttribute, so a
	/// query for one of the two types does not return the other.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class ReactChildContentCollectionAttribute : WidgetAttributeBase
	{
		public ReactChildContentCollectionAttribute()
            : base()
		{
		}
		public ReactChildContentCollectionAttribute(string name)
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.All)]
	public class ChildContentAttribute : WidgetAttributeBase
	{
		public ChildContentAttribute()
            : base()
		{
		}
		public ChildContentAttribute(string name)
            : base()
		{
		}
	}
}
