/*
 * Declares attribute classes that derive from WidgetAttribute and add no behaviour. Each
 * constructor calls the base either with no arguments or with a single name string. Every class is
 * marked EditorBrowsable(Never), which hides it from IntelliSense completion but not from
 * compilation or reflection. Where AttributeUsage is declared, it narrows the targets and
 * sometimes sets AllowMultiple. Where it is absent, the targets and repeat rule are inherited from
 * the base attribute class, because AttributeUsage is itself marked as inherited. The
 * module-registration attributes also expose a settable Package, and the constructor registration
 * adds RegisterAs and UseSpinalImport, all of which can be given as named arguments where the
 * attribute is used.
 */
using System;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DartMainWidgetAttribute : WidgetAttribute
    {
        /// <summary>
        /// The parameterless overload lets the attribute be written bare, as [DartMainWidget],
        /// while the string overload passes a name through to WidgetAttribute unchanged.
        /// </summary>
        public DartMainWidgetAttribute()
            : base()
        {
        }
         
        public DartMainWidgetAttribute(string name)
            : base(name)
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class KotlinMainWidgetAttribute : WidgetAttribute
	{
		public KotlinMainWidgetAttribute()
            : base()
		{
		}
		public KotlinMainWidgetAttribute(string name)
            : base(name)
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SwiftWidgetAttribute : WidgetAttribute
	{
		public SwiftWidgetAttribute()
            : base()
		{

		}
		public SwiftWidgetAttribute(string name)
            : base(name)
		{
		}
	}

    /// <summary>
    /// AllowMultiple is not given and so defaults to false: a method, property, field or event may
    /// carry this attribute once, and placing it on a class fails to compile.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    public class SwiftWidgetMemberNameAttribute : WidgetAttribute
    {
        public SwiftWidgetMemberNameAttribute()
            : base()
        {

        }
        public SwiftWidgetMemberNameAttribute(string name)
            : base(name)
        {
        }
    }

	/// <summary>
	/// Only classes and enums accept it; structs, interfaces and members are rejected at compile
	/// time.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum)]
    public class SwiftExposedToObjCAttribute : WidgetAttribute
    {
        public SwiftExposedToObjCAttribute()
            : base()
        {

        }
        public SwiftExposedToObjCAttribute(string name)
            : base(name)
        {
        }
    }

    /// <summary>
    /// AllowMultiple = true lets one class list it several times, e.g. [TSIncludeBaseProperty("a")]
    /// and [TSIncludeBaseProperty("b")], each read back by reflection as a separate instance with
    /// its own name.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TSIncludeBasePropertyAttribute : WidgetAttribute
    {
        public TSIncludeBasePropertyAttribute(string name)
            : base(name)
        {

        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class TSEmitModuleDefinitionsAttribute : WidgetAttribute
    {
        public TSEmitModuleDefinitionsAttribute()
            : base()
        {
        }

        public TSEmitModuleDefinitionsAttribute(string extraImports)
            : base()
        {
        }
    }

    /// <summary>
    /// Repeatable on a class, so each registration is its own attribute instance with its own name
    /// and optional Package; the type and constructor registrations below follow the same shape.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TSModuleRegisterModuleAttribute : WidgetAttribute
    {
        public TSModuleRegisterModuleAttribute(string name)
            : base(name)
        {

        }

        /// <summary>
        /// Package is assigned after the base constructor runs; with the one-argument overload it
        /// stays null unless supplied as a named argument.
        /// </summary>
        public TSModuleRegisterModuleAttribute(string name, string package)
            : base(name)
        {
            Package = package;
        }

        /// <summary>
        /// Auto-property with a public setter, so [TSModuleRegisterModule("m", Package = "p")]
        /// yields the same Package as the two-argument constructor.
        /// </summary>
        public string Package
        {
            get;
            set;
        }
    }

   
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TSModuleRegisterTypeAttribute : WidgetAttribute
    {
        public TSModuleRegisterTypeAttribute(string name)
            : base(name)
        {

        }

        public TSModuleRegisterTypeAttribute(string name, string package)
            : base(name)
        {
            Package = package;
        }
        public string Package
        {
            get;
            set;
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TSModuleRegisterConsAttribute : WidgetAttribute
    {
        public TSModuleRegisterConsAttribute(string name)
            : base(name)
        {

        }

        public TSModuleRegisterConsAttribute(string name, string package)
            : base(name)
        {
            Package = package;
        }

        public string Package
        {
            get;
            set;
        }

        /// <summary>
        /// RegisterAs and UseSpinalImport have no constructor parameter, so they are only set
        /// through named arguments; when omitted they remain null and false.
        /// </summary>
        public string RegisterAs
        {
            get;
            set;
        }
        public bool UseSpinalImport
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Without AttributeUsage, this and the two collection attributes below accept whatever targets
    /// WidgetAttribute's usage allows.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class TSRegisterModuleCollectionAttribute : WidgetAttribute
    {
        public TSRegisterModuleCollectionAttribute()
            : base()
        {
        }
    }

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DartRegisterModuleCollectionAttribute : WidgetAttribute
	{
		public DartRegisterModuleCollectionAttribute()
            : base()
		{
		}
	}

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class KotlinRegisterModuleCollectionAttribute : WidgetAttribute
	{
		public KotlinRegisterModuleCollectionAttribute()
            : base()
		{
		}
	}

    /// <summary>
    /// Restricted to events; the attribute holds no value, so its presence on an event is all of
    /// its content.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Event)]
    public class WidgetHighFrequencyEventAttribute : WidgetAttribute
    {
        public WidgetHighFrequencyEventAttribute()
            : base()
        {

        }
    }

}
