/*
 * Declares attribute classes that carry metadata through their type, an optional name, or, in one
 * case, a stored condition string. Nearly all derive from WidgetAttribute, while
 * TSOptionalWidgetMemberAttribute derives from WidgetAttributeBase instead. Every class is hidden
 * from IntelliSense. Where AttributeUsage is present, it confines a class to properties, fields,
 * enums, classes, events or the assembly and type declarations. Without it, the base class's usage
 * applies. Constructors forward a name to the base or call it with no arguments, and
 * BlazorTwoWayBindConditionAttribute is the only one here that keeps a value in a property of its
 * own.
 */
using System;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class JsonAPIWidgetAttribute : WidgetAttribute
    {
        /// <summary>
        /// Paired constructors let it be written bare or with a name; the name goes to
        /// WidgetAttribute unchanged, and the other widget attributes in this group follow the same
        /// pattern.
        /// </summary>
        public JsonAPIWidgetAttribute()
            : base()
        {
        }
        public JsonAPIWidgetAttribute(string name)
            : base(name)
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class BlazorWidgetAttribute : WidgetAttribute
	{
		public BlazorWidgetAttribute()
            : base()
		{
		}
		public BlazorWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class BlazorElementAttribute : WidgetAttribute
	{
		public BlazorElementAttribute()
            : base()
		{
		}
		public BlazorElementAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class AdditionalIdentifierPropsAttribute : WidgetAttribute
    {
        /// <summary>
        /// The name is required here, as there is no parameterless overload.
        /// </summary>
        public AdditionalIdentifierPropsAttribute(string name) 
            : base(name)
        {
        }
    }

	/// <summary>
	/// The class name lacks the Attribute suffix, so every use must spell out that exact name, as
	/// [WCComplexClassType("...")].
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class WCComplexClassType : WidgetAttribute
    {
        public WCComplexClassType(string name)
            : base(name)
        {
        }
    }

	/// <summary>
	/// Also has no Attribute suffix and is written in full, as [ItemTypeNames("...")].
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ItemTypeNames : WidgetAttribute
    {
        public ItemTypeNames(string name)
            : base(name)
        {
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SingleInstanceIdentifierAttribute : WidgetAttribute
    {
        public SingleInstanceIdentifierAttribute()
            : base()
        {
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class PortalChildrenWCAttribute : WidgetAttribute
    {
        public PortalChildrenWCAttribute()
            : base()
        {
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WCElementTagAttribute : WidgetAttribute
    {
        public WCElementTagAttribute(string name)
            : base(name)
        {
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WCPackageAttribute : WidgetAttribute
    {
        public WCPackageAttribute(string name)
            : base(name)
        {
        }
    }

	/// <summary>
	/// Classes only, and AllowMultiple = false is stated explicitly, so a second application on the
	/// same class fails to compile.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
    public class TSPlainInterfaceAttribute : WidgetAttribute
    {
        public TSPlainInterfaceAttribute()
            : base()
        {
        }
    }

	/// <summary>
	/// Derives from WidgetAttributeBase rather than WidgetAttribute and is allowed on every target
	/// kind through AttributeTargets.All.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.All)]
    public class TSOptionalWidgetMemberAttribute : WidgetAttributeBase
	{
		public TSOptionalWidgetMemberAttribute()
            : base()
		{

		}
	}

	/// <summary>
	/// Limited to properties and fields; the constructor requires a name string, which is forwarded
	/// to the base.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonAPIMustSetInCodePlatformsAttribute : WidgetAttribute
	{
		public JsonAPIMustSetInCodePlatformsAttribute(string name)
            : base(name)
		{

		}
	}

	/// <summary>
	/// Properties and fields only, with no arguments, so the attribute's presence is all it
	/// conveys.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonAPIMustCoerceToIntAttribute : WidgetAttribute
	{
		public JsonAPIMustCoerceToIntAttribute()
            : base()
		{

		}
	}

	/// <summary>
	/// Derives from WidgetAttribute, not from MainWidgetAttribute in WidgetMemberAttributes.cs,
	/// unlike JAVAMainWidgetAttribute and its siblings; SwiftMainWidgetAttribute below is built the
	/// same way.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonAPIMainWidgetAttribute : WidgetAttribute
    {
        public JsonAPIMainWidgetAttribute()
            : base()
        {
        }
        public JsonAPIMainWidgetAttribute(string name)
            : base(name)
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SwiftMainWidgetAttribute : WidgetAttribute
	{
		public SwiftMainWidgetAttribute()
            : base()
		{

		}
		public SwiftMainWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	/// <summary>
	/// Unlike the IgnoreWidget attributes, it declares no AttributeUsage, so its targets follow the
	/// base class.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class JsonAPIIgnoreAttribute : WidgetAttribute
    {
        public JsonAPIIgnoreAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class JsonAPIPlainObjectAttribute : WidgetAttribute
    {
        public JsonAPIPlainObjectAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class JsonAPIManageCollectionInMarkupAttribute : WidgetAttribute
    {
        public JsonAPIManageCollectionInMarkupAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class JsonAPIManageItemInMarkupAttribute : WidgetAttribute
    {
        public JsonAPIManageItemInMarkupAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class JsonAPIMustUseNGParentAnchorAttribute : WidgetAttribute
    {
        public JsonAPIMustUseNGParentAnchorAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WebContainerInlineBlockAttribute : WidgetAttribute
    {
        public WebContainerInlineBlockAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WebDeepImportAttribute : WidgetAttribute
    {
        public WebDeepImportAttribute(string deepPath)
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class BlazorSupportsVisualChildrenAttribute : WidgetAttribute
	{
		public BlazorSupportsVisualChildrenAttribute()
			: base()
		{
		}
	}

	/// <summary>
	/// Properties only, taking no arguments.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
	public class BlazorGenericTypeAttribute : WidgetAttribute
	{
		public BlazorGenericTypeAttribute()
			: base()
		{
		}
	}


	/// <summary>
	/// Allowed on both classes and properties, unlike JsonAPICanMarshalByValueAttribute below,
	/// which accepts classes only.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class JsonAPIMarshalByValueAttribute : WidgetAttribute
    {
        public JsonAPIMarshalByValueAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class HybridJavaWidgetAttribute : WidgetAttribute
	{
		public HybridJavaWidgetAttribute()
            : base()
		{

		}
		public HybridJavaWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class HybridJavaSuppressWidgetAttribute : WidgetAttribute
	{
		public HybridJavaSuppressWidgetAttribute()
            : base()
		{

		}
		public HybridJavaSuppressWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonAPIRedirectAttribute : WidgetAttribute
    {
        public JsonAPIRedirectAttribute()
            : base()
        {
        }
        public JsonAPIRedirectAttribute(string name)
            : base(name)
        {
        }
    }

	/// <summary>
	/// Properties only; either write it bare or pass a name through the string overload.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class JsonAPINGQueryListNameAttribute : WidgetAttribute
    {
        public JsonAPINGQueryListNameAttribute()
            : base()
        {
        }
        public JsonAPINGQueryListNameAttribute(string name)
            : base(name)
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonAPIRedirectWidgetAttribute : WidgetAttribute
    {
        public JsonAPIRedirectWidgetAttribute()
            : base()
        {
        }
    }

	/// <summary>
	/// Only enum declarations accept it, and a name string is mandatory.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Enum)]
    public class JsonAPIStringEnumAttribute : WidgetAttribute
    {
        public JsonAPIStringEnumAttribute(string name)
            : base(name)
        {
        }
    }

	/// <summary>
	/// Property-only flag; it and BlazorByValueArrayAttribute are distinct types, so one property
	/// may carry both even though each defaults to single use.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class BlazorByRefReadOnlyDataItemsAttribute : WidgetAttribute
    {
        public BlazorByRefReadOnlyDataItemsAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class BlazorByValueArrayAttribute : WidgetAttribute
    {
        public BlazorByValueArrayAttribute()
            : base()
        {
        }
    }

	/// <summary>
	/// The target list omits Struct, so unlike the IgnoreWidget attributes, which allow structs,
	/// placing this on a struct fails to compile.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public class BlazorIgnoreAttribute : WidgetAttribute
	{
		public BlazorIgnoreAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
	public class BlazorIgnoreModulesAttribute : WidgetAttribute
	{
		public BlazorIgnoreModulesAttribute()
            : base()
		{
		}
	}

	/// <summary>
	/// AllowMultiple = true lets one type, or the assembly, list several of these, each use
	/// producing its own attribute instance.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple=true)]
	public class BlazorIgnoreModuleAttribute : WidgetAttribute
	{
		public BlazorIgnoreModuleAttribute(string moduleFile)
            : base()
		{
		}
	}

	/// <summary>
	/// Same targets and repeat rule as BlazorIgnoreModuleAttribute.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple=true)]
	public class BlazorIncludeModuleAttribute : WidgetAttribute
	{
		public BlazorIncludeModuleAttribute(string moduleFile)
            : base()
		{
		}
	}

	/// <summary>
	/// Properties only; it holds no value, and RevealAlwaysWritebackAttribute below has the same
	/// restriction.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class BlazorAlwaysWritebackAttribute : WidgetAttribute
    {
        public BlazorAlwaysWritebackAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class RevealAlwaysWritebackAttribute : WidgetAttribute
    {
        public RevealAlwaysWritebackAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Class)]
    public class JsonAPICanMarshalByValueAttribute : WidgetAttribute
    {
        public JsonAPICanMarshalByValueAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class BlazorPassByValueAttribute : WidgetAttribute
    {
        public BlazorPassByValueAttribute()
            : base()
        {
        }
    }

	/// <summary>
	/// Property-only flag; the neighbouring BlazorSynthesizeGetMethodAttribute and
	/// BlazorTwoWayBindConditionAttribute share that restriction, and as distinct types all three
	/// can sit on one property together.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class BlazorSynthesizeTwoWayBindAttribute : WidgetAttribute
    {
        public BlazorSynthesizeTwoWayBindAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class BlazorSynthesizeGetMethodAttribute : WidgetAttribute
    {
        public BlazorSynthesizeGetMethodAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Property)]
    public class BlazorTwoWayBindConditionAttribute : WidgetAttribute
    {
        /// <summary>
        /// Calls the base with no arguments and keeps the condition string in Condition instead of
        /// handing it to WidgetAttribute.
        /// </summary>
        public BlazorTwoWayBindConditionAttribute(string condition)
            : base()
        {
            Condition = condition;
        }

        /// <summary>
        /// Public setter, so a named argument at the use site, such as Condition = "x", overwrites
        /// the constructor value, since property setters run after the constructor.
        /// </summary>
        public string Condition { get; set; }
    }
}
