#region Using directives

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

#endregion // Using directives

namespace Synetors.Olap
{
    /// <summary>
    /// Defines a custom attribute
    /// </summary>
    public class DynamicCustomAttributeBuilder
    {
        #region Private

        private Type[] _constructorParametersTypes;
        private object[] _constructorParameters;

        #endregion //Private
        #region Constructor

        /// <summary>
        /// Creates a new <see cref="DynamicCustomAttributeBuilder"/> instance
        /// </summary>
        /// <param name="attributeType">A custom attribute type to generate</param>
        public DynamicCustomAttributeBuilder(Type attributeType)
        {
            this.AttributeType = attributeType;
        }

        #endregion //Constructor
        #region Public Properties

        /// <summary>
        /// Gets or sets a custom attribute type to generate
        /// </summary>
        public Type AttributeType { get; private set; }

        /// <summary>
        /// Gets or sets an array of the custom attribute ctor parameter types
        /// </summary>
        public Type[] ConstructorParametersTypes
        {
            get
            {
                // Defaults to no parameter types, so Build looks up the parameterless constructor
                // when nothing was set.
                if (this._constructorParametersTypes == null)
                    this._constructorParametersTypes = Type.EmptyTypes;

                return this._constructorParametersTypes;
            }
            set { this._constructorParametersTypes = value; }
        }

        /// <summary>
        /// Gets or sets an array of the custom attribute ctor parameters
        /// </summary>
        public object[] ConstructorParameters
        {
            get
            {
                // An empty argument array matches the default parameterless constructor lookup.
                if (this._constructorParameters == null)
                    this._constructorParameters = new object[0];

                return this._constructorParameters;
            }
            set { this._constructorParameters = value; }
        }

        /// <summary>
        /// Gets or sets an array of the custom attribute named properties
        /// </summary>
        public string[] NamedProperties { get; set; }

        /// <summary>
        /// Gets or sets an array of the custom attribute named properties values
        /// </summary>
        public object[] NamedPropertiesValues { get; set; }

        #endregion //Public Properties
        #region Public Methods

        /// <summary>
        /// Creates a <see cref="CustomAttributeBuilder"/> instance
        /// </summary>
        /// <returns>A new <see cref="CustomAttributeBuilder"/> instance</returns>
        public CustomAttributeBuilder Build()
        {
            CustomAttributeBuilder cab = null;

            
            // Named properties are used only when both arrays are non-empty. If either is missing
            // or empty, any named values are ignored and only the constructor is applied. The two
            // arrays are paired by index, so they must be the same length.
            if (NamedProperties != null && NamedProperties.Length > 0 &&
                NamedPropertiesValues != null && NamedPropertiesValues.Length > 0)
            {
                PropertyInfo[] properties = new PropertyInfo[NamedProperties.Length];
                for (int i = 0; i < NamedProperties.Length; i++)
                {
                    string pName = NamedProperties[i];
                    // GetProperty returns null for a name the attribute type lacks, and that null
                    // is passed straight to CustomAttributeBuilder.
                    properties[i] = AttributeType.GetProperty(pName);
                }

                // GetConstructor returns null when no public constructor matches
                // ConstructorParametersTypes. The parameter types and ConstructorParameters must
                // line up in count and type.
                cab = new CustomAttributeBuilder(
                                AttributeType.GetConstructor(this.ConstructorParametersTypes),
                                this.ConstructorParameters,
                                properties,
                                this.NamedPropertiesValues
                                );
            }
            else
            {
                cab = new CustomAttributeBuilder(AttributeType.GetConstructor(this.ConstructorParametersTypes),
                                    this.ConstructorParameters);
            }
            

            return cab;
        }

        #endregion //Public Methods
       
    }
   
    /// <summary>
    /// Defines a type property info
    /// </summary>
    public class DynamicTypePropertyInfo
    {
        #region Private Methods

        private string ResolveFieldName()
        {
            // The first letter is lowercased and prefixed with an underscore, so "Amount" becomes
            // "_amount". PropertyName must be non-empty, or indexing [0] throws. Names that differ
            // only in their first letter's case, such as "Ab" and "ab", both map to "_ab".
            string fieldName = string.Format("_{0}{1}", PropertyName.ToLower()[0], PropertyName.Substring(1));

            return fieldName;
        }

        #region Private

        /// <summary>
        /// Properties are read/write unless a caller opts out.
        /// </summary>
        private bool _hasSetter = true;
        private List<DynamicCustomAttributeBuilder> _customAttributeBulders;

        #endregion

        #endregion //Private Methods
        #region Public Properties

        /// <summary>
        /// Gets a <see cref="DynamicCustomAttributeBuilder"/>s
        /// which should be applied to the current property
        /// </summary>
        public List<DynamicCustomAttributeBuilder> DynamicCustomAttributeBuilders
        {
            get
            {
                // Created lazily, so callers can add builders without allocating a list first.
                if (this._customAttributeBulders == null)
                    this._customAttributeBulders = new List<DynamicCustomAttributeBuilder>();
                
                return this._customAttributeBulders;
            }
        }

        /// <summary>
        /// Gets or sets the member type
        /// </summary>
        public Type PropertyType { get; set; }

        /// <summary>
        /// Gets or sets the member name
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Gets or sets whether the current property has a setter
        /// </summary>
        public bool HasSetter { get { return this._hasSetter; } set { this._hasSetter = value; } }

        /// <summary>
        /// Gets the corresponding backing field name
        /// </summary>
        public string FieldName { get { return this.ResolveFieldName(); } }

        #endregion //Public Properties

    }

    /// <summary>
    /// Builds type dynamically
    /// </summary>
    public class DynamicTypeBuilder
    {
        #region Private

        /// <summary>
        /// The generated type is public unless Attributes is changed before the first GenerateType
        /// call. Initialize reads it only once.
        /// </summary>
        private TypeAttributes _attributes = TypeAttributes.Public;
        private bool _initialized = false;

        #endregion //Private
        #region Public Properties

        /// <summary>
        /// Gets or sets the dynamic type assembly name 
        /// <remarks>
        /// The name is also used as name space.
        /// (format example: "MyAssembly")
        /// </remarks>
        /// </summary>
        public string DynamicAssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the dynamic type name
        /// </summary>
        public string DynamicTypeName { get; set; }

        /// <summary>
        /// Gets or sets the dynamic type attributes 
        /// </summary>
        public TypeAttributes Attributes { get { return this._attributes; } set { this._attributes = value; } }

        /// <summary>
        /// Gets the dynamic type <see cref="AssemblyName"/>
        /// </summary>
        public AssemblyName AssemblyName { get; private set; }

        /// <summary>
        /// Gets the dynamic type <see cref="AssemblyBuilder"/>
        /// </summary>
        public AssemblyBuilder AssemblyBuilder { get; private set; }

        /// <summary>
        /// Gets the dynamic type <see cref="ModuleBuilder"/>
        /// </summary>
        public ModuleBuilder ModuleBuilder { get; private set; }

        /// <summary>
        /// Gets the dynamic type <see cref="TypeBuilder"/>
        /// </summary>
        public TypeBuilder TypeBuilder { get; private set; }

        #endregion //Public Properties
        #region Private methods

        private void Initialize()
        {
            // The assembly, module and type builders are created only once per instance.
            // DynamicAssemblyName and DynamicTypeName must be set before the first GenerateType
            // call, and later changes to them have no effect.
            if (!this._initialized)
            {
                this.AssemblyName = new AssemblyName(this.DynamicAssemblyName);
                // Run-only access means the assembly lives in memory and cannot be saved to disk.
                this.AssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(this.AssemblyName, AssemblyBuilderAccess.Run);

                // The module takes the assembly's simple name.
                this.ModuleBuilder = this.AssemblyBuilder.DefineDynamicModule(this.AssemblyName.Name);
                this.TypeBuilder = this.ModuleBuilder.DefineType(this.DynamicTypeName, this.Attributes);
                this._initialized = true;
            }
        }

        #endregion Private methods
        #region Public methods

        /// <summary>
        /// Builds a type dynamically with the given properties
        /// </summary>
        /// <returns>The generated type</returns>
        public Type GenerateType(IList<DynamicTypePropertyInfo> properties)
        {
            this.Initialize();

            MethodAttributes getSetAttr = MethodAttributes.Public | MethodAttributes.SpecialName |
                                          MethodAttributes.HideBySig | MethodAttributes.Family | MethodAttributes.FamANDAssem;

            foreach (DynamicTypePropertyInfo pInfo in properties)
            {
                // The backing field is private, so the generated accessors are the only way to
                // reach it.
                FieldBuilder fieldBuilder =
                    this.TypeBuilder.DefineField(pInfo.FieldName, pInfo.PropertyType, FieldAttributes.Private);

                PropertyBuilder pBuilder =
                    this.TypeBuilder.DefineProperty(pInfo.PropertyName, PropertyAttributes.HasDefault, pInfo.PropertyType, null);

                // The "get_" prefix together with SpecialName follows the accessor naming that
                // reflection and data binding expect for property getters.
                MethodBuilder getMethod = this.TypeBuilder.DefineMethod("get_" + pInfo.PropertyName, getSetAttr, pInfo.PropertyType, Type.EmptyTypes);
                ILGenerator getIL = getMethod.GetILGenerator();
                // This loads "this", then reads the backing field from it.
                getIL.Emit(OpCodes.Ldarg_0); 
                getIL.Emit(OpCodes.Ldfld, fieldBuilder);
                getIL.Emit(OpCodes.Ret);
                pBuilder.SetGetMethod(getMethod);

                // Without a setter the property is read-only and its field keeps the type's
                // default value.
                if (pInfo.HasSetter)
                {
                    MethodBuilder setMethod =
                        this.TypeBuilder.DefineMethod("set_" + pInfo.PropertyName, getSetAttr, null, new[] { pInfo.PropertyType });
                    ILGenerator setIL = setMethod.GetILGenerator();
                    // This loads "this" and then the incoming value, and stores the value into the
                    // backing field.
                    setIL.Emit(OpCodes.Ldarg_0); 
                    setIL.Emit(OpCodes.Ldarg_1); 
                    setIL.Emit(OpCodes.Stfld, fieldBuilder); 
                    setIL.Emit(OpCodes.Ret);
                    pBuilder.SetSetMethod(setMethod);
                }

                // The attributes are attached to the property itself, not to its getter or setter.
                foreach (DynamicCustomAttributeBuilder dcab in pInfo.DynamicCustomAttributeBuilders)
                {
                    CustomAttributeBuilder cab = dcab.Build();

                    pBuilder.SetCustomAttribute(cab);
                }
            }

            // CreateType finalizes the type, so no members can be added after this call.
            Type generatedType = this.TypeBuilder.CreateType();

            // return the generated type
            return generatedType;
        }

        #endregion Public methods


    }
}
