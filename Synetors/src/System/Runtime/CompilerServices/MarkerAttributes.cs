/*
 * Declares the code-generator markers as attribute classes without behaviour: constructors do
 * nothing but store their arguments (or, in one case, a fixed true) in public properties. A single
 * name argument is handed to WidgetAttribute(string), which keeps it in Name, while a
 * parameterless constructor leaves Name null. Every class but the last two derives from
 * WidgetAttribute; those two derive from WidgetNamespaceAttribute. No class declares its own
 * AttributeUsage, so each takes its base's, allowing any target and repeated use, since
 * AttributeUsageAttribute is itself inherited. Inherited settings such as Markup, SkipClient or
 * GenerateMarkupExtension (true unless set) can be given as named arguments at each use.
 */
namespace System.Runtime.CompilerServices
{
	// Code-generator markers that the suite's files put on their types and members. Like the
	// other markers of this folder they carry their arguments for the code translator only.

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class BlazorSuppressNativeEventAttribute : WidgetAttribute
	{
		/// <summary>
		/// A bare flag: its presence on a type or member is all it carries, and Name stays null
		/// unless the use sets it as a named argument. The same holds for every marker below whose
		/// only constructor takes no arguments.
		/// </summary>
		public BlazorSuppressNativeEventAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class CatchesAllAttribute : WidgetAttribute
	{
		public CatchesAllAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class DartClientNameAttribute : WidgetAttribute
	{
		/// <summary>
		/// The name goes only to the inherited Name property. The client-name markers for the other
		/// platforms below (JAVA, JS, Kotlin, Swift, TS) are built the same way and differ only in
		/// their type.
		/// </summary>
		public DartClientNameAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class DartImportModuleAttribute : WidgetAttribute
	{
		/// <summary>
		/// module goes into the inherited Name and package into Package, so [DartImportModule("a",
		/// "b")] reads back Name "a" and Package "b". Only the position of the two strings tells
		/// them apart, so swapping them at a use compiles without complaint.
		/// </summary>
		public DartImportModuleAttribute(string module, string package)
			: base(module)
		{
			Package = package;
		}

		public string Package { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class DartSuppressWidgetMemberAttribute : WidgetAttribute
	{
		public DartSuppressWidgetMemberAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class DartWidgetAttribute : WidgetAttribute
	{
		/// <summary>
		/// With no argument Name stays null; the second constructor sets it. Both keep the
		/// inherited GenerateMarkupExtension default of true unless the use sets it to false.
		/// </summary>
		public DartWidgetAttribute()
		{
		}
		public DartWidgetAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class InheritsFromTypeAttribute : WidgetAttribute
	{
		/// <summary>
		/// The argument is written as typeof(...) at the use. It is kept in Type and not passed to
		/// the base, so Name stays null here.
		/// </summary>
		public InheritsFromTypeAttribute(Type type)
		{
			Type = type;
		}

		public Type Type { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JAVAClientNameAttribute : WidgetAttribute
	{
		public JAVAClientNameAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JAVAWidgetAttribute : WidgetAttribute
	{
		public JAVAWidgetAttribute()
		{
		}
		public JAVAWidgetAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JSClientNameAttribute : WidgetAttribute
	{
		public JSClientNameAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JSDontObfuscateAttribute : WidgetAttribute
	{
		public JSDontObfuscateAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JSEmitIgnoreAttribute : WidgetAttribute
	{
		public JSEmitIgnoreAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonAPIIncludeMemberAttribute : WidgetAttribute
	{
		public JsonAPIIncludeMemberAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonAPIPrimitiveValueAttribute : WidgetAttribute
	{
		public JsonAPIPrimitiveValueAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonAPIRefAlternateAttribute : WidgetAttribute
	{
		public JsonAPIRefAlternateAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonAPITreatAsCollectionAttribute : WidgetAttribute
	{
		/// <summary>
		/// Both a bare form and a named form exist here, unlike WidgetTreatAsCollectionAttribute
		/// further down, which can only be built with a name.
		/// </summary>
		public JsonAPITreatAsCollectionAttribute()
		{
		}
		public JsonAPITreatAsCollectionAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonAPITreatAsRefAttribute : WidgetAttribute
	{
		public JsonAPITreatAsRefAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class KotlinClientNameAttribute : WidgetAttribute
	{
		public KotlinClientNameAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class KotlinSuppressWidgetMemberAttribute : WidgetAttribute
	{
		public KotlinSuppressWidgetMemberAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class KotlinWidgetAttribute : WidgetAttribute
	{
		public KotlinWidgetAttribute()
		{
		}
		public KotlinWidgetAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class KotlinWidgetMemberNameAttribute : WidgetAttribute
	{
		public KotlinWidgetMemberNameAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ManuallyReleasedAttribute : WidgetAttribute
	{
		public ManuallyReleasedAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class MutableParameterAttribute : WidgetAttribute
	{
		public MutableParameterAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NativePropertyAttribute : WidgetAttribute
	{
		public NativePropertyAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NonNullableMemberAttribute : WidgetAttribute
	{
		public NonNullableMemberAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NonNullableTypeParamAttribute : WidgetAttribute
	{
		public NonNullableTypeParamAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ObfuscationPrefixAttribute : WidgetAttribute
	{
		public ObfuscationPrefixAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class PreserveCodeAttribute : WidgetAttribute
	{
		public PreserveCodeAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class StrongAttribute : WidgetAttribute
	{
		public StrongAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SwiftClassBoundInterfaceAttribute : WidgetAttribute
	{
		public SwiftClassBoundInterfaceAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SwiftClientNameAttribute : WidgetAttribute
	{
		public SwiftClientNameAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SwiftMutableParameterAttribute : WidgetAttribute
	{
		public SwiftMutableParameterAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SwiftParameterLabelAttribute : WidgetAttribute
	{
		public SwiftParameterLabelAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SwiftSuppressWidgetMemberAttribute : WidgetAttribute
	{
		public SwiftSuppressWidgetMemberAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSClientNameAttribute : WidgetAttribute
	{
		public TSClientNameAttribute(string name)
			: base(name)
		{
		}
	}

	/// <summary>
	/// Stores its one string in Name. Compare TSEnumDynamicValuesAttribute below, which takes any
	/// number of strings, keeps them in Values and leaves Name null.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSEnumAsDynamicPropertyTypeAttribute : WidgetAttribute
	{
		public TSEnumAsDynamicPropertyTypeAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSEnumDynamicValuesAttribute : WidgetAttribute
	{
		/// <summary>
		/// Because of params, the strings are listed directly: [TSEnumDynamicValues("a", "b")]
		/// stores a two-element array. With no arguments Values is an empty array, not null.
		/// </summary>
		public TSEnumDynamicValuesAttribute(params string[] values)
		{
			Values = values;
		}

		public string[] Values { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSImportModuleAttribute : WidgetAttribute
	{
		/// <summary>
		/// Same split as DartImportModuleAttribute: module goes to the inherited Name and package
		/// to Package.
		/// </summary>
		public TSImportModuleAttribute(string module, string package)
			: base(module)
		{
			Package = package;
		}

		public string Package { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSSuppressSynthesizedInitializerAttribute : WidgetAttribute
	{
		public TSSuppressSynthesizedInitializerAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSSuppressWidgetMemberAttribute : WidgetAttribute
	{
		public TSSuppressWidgetMemberAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSTwoWayPropertyAttribute : WidgetAttribute
	{
		/// <summary>
		/// All five values are positional and required, and each is copied to the property of the
		/// same name; Name is not set. In a use such as [TSTwoWayProperty(true, "changed", "value",
		/// false, false)], only position tells changedEventName from propertyName, and hasDetail
		/// from isInternal.
		/// </summary>
		public TSTwoWayPropertyAttribute(bool isTwoWay, string changedEventName, string propertyName, bool hasDetail, bool isInternal)
		{
			IsTwoWay = isTwoWay;
			ChangedEventName = changedEventName;
			PropertyName = propertyName;
			HasDetail = hasDetail;
			IsInternal = isInternal;
		}

		public bool IsTwoWay { get; set; }
		public string ChangedEventName { get; set; }
		public string PropertyName { get; set; }
		public bool HasDetail { get; set; }
		public bool IsInternal { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSWidgetAttribute : WidgetAttribute
	{
		public TSWidgetAttribute()
		{
		}
		public TSWidgetAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSWidgetMemberNameAttribute : WidgetAttribute
	{
		public TSWidgetMemberNameAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TSWidgetNameBindingAttribute : WidgetAttribute
	{
		public TSWidgetNameBindingAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TreatAsDPAttribute : WidgetAttribute
	{
		public TreatAsDPAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class TreatAsPXAttribute : WidgetAttribute
	{
		public TreatAsPXAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class UnownedAttribute : WidgetAttribute
	{
		public UnownedAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class UwpSuppressWidgetMemberAttribute : WidgetAttribute
	{
		public UwpSuppressWidgetMemberAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WFWidgetMemberNameAttribute : WidgetAttribute
	{
		public WFWidgetMemberNameAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WfWidgetDescriptionAttribute : WidgetAttribute
	{
		public WfWidgetDescriptionAttribute()
		{
		}

		/// <summary>
		/// The parameterless constructor leaves SupportsSchema at its default false, so
		/// [WfWidgetDescription] and [WfWidgetDescription(false)] carry the same value.
		/// </summary>
		public WfWidgetDescriptionAttribute(bool supportsSchema)
		{
			SupportsSchema = supportsSchema;
		}

		public bool SupportsSchema { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetCreatableNonLeafAttribute : WidgetAttribute
	{
		public WidgetCreatableNonLeafAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetDependencyPropertyAttribute : WidgetAttribute
	{
		/// <summary>
		/// Chains to the bool constructor with true, so a bare [WidgetDependencyProperty] means
		/// IsDependencyProperty is true, and only an explicit false turns it off.
		/// XamTwoWayPropertyAttribute has the opposite default: its bare form leaves IsTwoWay
		/// false.
		/// </summary>
		public WidgetDependencyPropertyAttribute()
			: this(true)
		{
		}

		public WidgetDependencyPropertyAttribute(bool isDependencyProperty)
		{
			IsDependencyProperty = isDependencyProperty;
		}

		public bool IsDependencyProperty { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetElementAttribute : WidgetAttribute
	{
		public WidgetElementAttribute()
		{
		}
	}

	/// <summary>
	/// Keeps one string in Name, while WidgetEnumValuesAttribute just below keeps a list in Values
	/// and leaves Name null.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetEnumValueAttribute : WidgetAttribute
	{
		public WidgetEnumValueAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetEnumValuesAttribute : WidgetAttribute
	{
		/// <summary>
		/// Same params handling as TSEnumDynamicValuesAttribute: no arguments give an empty array
		/// in Values.
		/// </summary>
		public WidgetEnumValuesAttribute(params string[] values)
		{
			Values = values;
		}

		public string[] Values { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetFontPropertyAttribute : WidgetAttribute
	{
		/// <summary>
		/// Six positional values, copied one to one; Name stays null. defaultSize is a double, so
		/// an integer constant such as 14 at the use is converted by the compiler to 14.0.
		/// </summary>
		public WidgetFontPropertyAttribute(string propertyPrefix, string clientPrefix, string defaultFamily, double defaultSize, bool isBold, bool isItalic)
		{
			PropertyPrefix = propertyPrefix;
			ClientPrefix = clientPrefix;
			DefaultFamily = defaultFamily;
			DefaultSize = defaultSize;
			IsBold = isBold;
			IsItalic = isItalic;
		}

		public string PropertyPrefix { get; set; }
		public string ClientPrefix { get; set; }
		public string DefaultFamily { get; set; }
		public double DefaultSize { get; set; }
		public bool IsBold { get; set; }
		public bool IsItalic { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetModuleParentAttribute : WidgetAttribute
	{
		public WidgetModuleParentAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetPropertyToFlattenAttribute : WidgetAttribute
	{
		public WidgetPropertyToFlattenAttribute(string name)
			: base(name)
		{
		}
		/// <summary>
		/// The one-argument form above leaves Target null. This form sets Target as well as the
		/// inherited Name.
		/// </summary>
		public WidgetPropertyToFlattenAttribute(string name, string target)
			: base(name)
		{
			Target = target;
		}

		public string Target { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetSkipExternalCheckAttribute : WidgetAttribute
	{
		public WidgetSkipExternalCheckAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WidgetTreatAsCollectionAttribute : WidgetAttribute
	{
		/// <summary>
		/// Has no parameterless form, so a name must always be given, unlike
		/// JsonAPITreatAsCollectionAttribute.
		/// </summary>
		public WidgetTreatAsCollectionAttribute(string name)
			: base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WpfSuppressWidgetMemberAttribute : WidgetAttribute
	{
		public WpfSuppressWidgetMemberAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class XamTwoWayPropertyAttribute : WidgetAttribute
	{
		public XamTwoWayPropertyAttribute()
		{
		}

		/// <summary>
		/// A bare [XamTwoWayProperty] leaves IsTwoWay false; the value true has to be written out.
		/// </summary>
		public XamTwoWayPropertyAttribute(bool isTwoWay)
		{
			IsTwoWay = isTwoWay;
		}

		public bool IsTwoWay { get; set; }
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class XamWrapperAttribute : WidgetAttribute
	{
		public XamWrapperAttribute()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class XamWrapperCreateDefaultValueAttribute : WidgetAttribute
	{
		public XamWrapperCreateDefaultValueAttribute()
		{
		}
	}
	/// <summary>
	/// Derives from WidgetNamespaceAttribute, not WidgetAttribute, so it has Namespace and
	/// SourceNamespace but none of Name, Markup or the language settings. Only the one-argument
	/// base constructor is reached, so SourceNamespace stays null unless the use sets it as a named
	/// argument. The @ lets the keyword namespace serve as the parameter name.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class WpfWidgetNamespaceAttribute : WidgetNamespaceAttribute
	{
		public WpfWidgetNamespaceAttribute(string @namespace)
			: base(@namespace)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class UwpWidgetNamespaceAttribute : WidgetNamespaceAttribute
	{
		/// <summary>
		/// Built exactly like WpfWidgetNamespaceAttribute; the two differ only in their type.
		/// </summary>
		public UwpWidgetNamespaceAttribute(string @namespace)
			: base(@namespace)
		{
		}
	}
}
