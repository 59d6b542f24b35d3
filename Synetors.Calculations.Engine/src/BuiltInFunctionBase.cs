using System;
using System.Reflection;
#if !SILVERLIGHT
using System.Security;
#endif

namespace Synetors.Calculations.Engine
{
    internal abstract class BuiltInFunctionBase : CalculationFunction
    {
        internal BuiltInFunctionBase()
        {
        }

        public override string Description
        {
            get
            {
                return SR.GetString(string.Format(
                    "Func_{0}_Desc", Name));
            }
        }

        public override string Category
        {
            get
            {
                return SR.GetString(string.Format(
                    "Func_{0}_Category", Name));
            }
        }

        internal virtual int ArgCount
        {
            get
            {
				if ( this.MaxArgs != Int32.MaxValue )
					return this.MaxArgs;

				return this.MinArgs;
            }
        }

        public override string[] ArgList
        {
            get
            {
                int count = ArgCount;

                if (count == 0)
                    return new string[] { string.Empty };

                string[] result = new string[count];
                for (int i = 0; i < count; i++)
                {
                    string key = string.Format(
                        "Func_{0}_Arg_{1}", Name, i);

                    result[i] = SR.GetString(key);
                }
                    

                return result;
            }
        }

        public override string[] ArgDescriptors
        {
            get
            {
                int count = ArgCount;
                if (count == 0)
                    return new string[] { string.Empty };

                string[] result = new string[count];
                for (int i = 0; i < count; i++)
                {
                    string key = string.Format(
                        "Func_{0}_ArgDesc_{1}", Name, i);
                    result[i] = SR.GetString(key);
                }
                return result;
            }
        }

        internal override string HelpURL
        {
            [SecuritySafeCritical]
            get
            {
                string functionName = this.Name;
                string category = SR.GetString(string.Format("Func_{0}_CategoryURL", functionName));

                AssemblyName assemblyName = new AssemblyName(typeof(BuiltInFunctionBase).Assembly.FullName);
                return SR.GetString(
                    "Func_CategoryURL_Template",
                    category,
                    functionName,
                    assemblyName.Version.Major,
                    assemblyName.Version.Minor);
            }
        }
    }
}
