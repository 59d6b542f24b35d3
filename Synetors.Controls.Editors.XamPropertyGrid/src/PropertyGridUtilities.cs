/*
 * Static helpers used by the grid. They cover approximate comparison of doubles, name-based checks
 * for interfaces, generic-argument formatting, attached-property name checks, lookup of IList
 * element types, property enumeration through TypeDescriptor and reflection, and resource strings
 * fetched through SR.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Synetors.Controls.Editors
{
    internal static class PropertyGridUtilities
    {
        #region Internal Static Methods

        #region DoublesAreClose
        /// <summary>
        /// Compares two doubles with a tolerance that scales with their size.
        /// </summary>
        internal static bool DoublesAreClose(double value1, double value2)
        {
            // The exact-equality check also covers equal infinities, for which the tolerance
            // arithmetic below would not work.
            if (value1 == value2)
            {
                return true;
            }
            // Tolerance is (|a|+|b|+10) times double machine epsilon. For a=1 and b=1+1e-15, the
            // tolerance is about 2.66e-15, so they count as close. The +10 keeps the tolerance
            // above zero near 0: for a=0 and b=1e-16 the tolerance is about 2.2e-15, so the result
            // is true.
            double tolerance = ((Math.Abs(value1) + Math.Abs(value2)) + 10.0) * 2.2204460492503131E-16;
            double difference = value1 - value2;
            return ((-tolerance < difference) && (tolerance > difference));
        } 
        #endregion //DoublesAreClose

        #region GetDoesTypeImplementInterface
        /// <summary>
        /// Matching uses only the short Name, and namespaces are ignored. With "ICollection" it
        /// matches ICollection, or ICollection`1 (the arity suffix of a one-parameter generic), on
        /// the type itself or on any interface it implements.
        /// </summary>
        internal static bool GetDoesTypeImplementInterface(Type type, string baseInterfaceName, bool checkNonGenericVersion = true, bool checkSingleParameterGenericVersion = true)
        {
            if (checkNonGenericVersion && type.Name == baseInterfaceName)
                return true;

            if (checkSingleParameterGenericVersion && type.Name == baseInterfaceName + "`1")
                return true;

            foreach (Type i in type.GetInterfaces())
            {
                if (checkNonGenericVersion && i.Name == baseInterfaceName)
                    return true;

                if (checkSingleParameterGenericVersion && i.Name == baseInterfaceName + "`1")
                    return true;
            }
            return false;
        } 
        #endregion //GetDoesTypeImplementInterface

        #region GetGenericTypeArgumentsAsString
        internal static string GetGenericTypeArgumentsAsString( Type type )
        {
            if ( !type.IsGenericType )
                return string.Empty;

            // Produces "<A,B>" from the argument short names. For example, Dictionary<string,int>
            // gives "<String,Int32>", and a non-generic type gives an empty string.
            StringBuilder sb = new StringBuilder( 3 );

            sb.Append( "<" );
            Type[] typeParameters = type.GetGenericArguments( );
            foreach ( Type typeParameter in typeParameters )
            {
                // Length greater than 1 means an argument follows the opening "<", so a comma goes
                // before every argument except the first.
                if ( sb.Length > 1 )
                    sb.Append( "," );
                sb.Append( typeParameter.Name );
            }
            sb.Append( ">" );

            return sb.ToString( );
        } 
        #endregion //GetGenericTypeArgumentsAsString

        #region GetIsAttachedPropertyName
        internal static bool GetIsAttachedPropertyName(string propertyName)
        {
            // Any dot makes the name count as attached, so "Grid.Row" splits into two segments and
            // returns true. A name without a dot gives one segment.
            var segments = propertyName.Split(new[] { "." }, StringSplitOptions.None);

            return segments.Length > 1;
        }
        #endregion //GetIsAttachedPropertyName

        #region GetListTypeFromPropertyType
        internal static Type GetListTypeFromPropertyType(Type propertyType)
        {
            // Returns the T of the first IList<T> found among the interfaces the type implements,
            // so List<int> gives int and string[] gives string. Only implemented interfaces are
            // searched, and if none matches the result is null.
            Type listType = propertyType.GetInterfaces() .
                FirstOrDefault(i => i.IsGenericType &&
                i.GetGenericTypeDefinition() == typeof(IList<>));

            return listType != null ? listType.GetGenericArguments()[0] : null;
        } 
        #endregion //GetListTypeFromPropertyType

        #region GetPropertyDescriptors
        internal static PropertyDescriptorCollection GetPropertyDescriptors( object instance )
        {
            // The instance overload lets TypeDescriptor take per-instance descriptors into
            // account. The Type overload below reads only the type's metadata.
            return TypeDescriptor.GetProperties( instance );
        }

        internal static PropertyDescriptorCollection GetPropertyDescriptors(Type type)
        {
            return TypeDescriptor.GetProperties(type);
        }
        #endregion //GetPropertyDescriptors

        #region GetPropertyInfoArray
        internal static PropertyInfo[] GetPropertyInfoArray( object instance )
        {
            // Public instance properties, including inherited ones. Static and non-public
            // properties are left out.
            return instance.GetType( ).GetProperties( BindingFlags.Instance | BindingFlags.Public );
        }
        internal static PropertyInfo[] GetPropertyInfoArray( Type type )
        {
            return type.GetProperties( BindingFlags.Instance | BindingFlags.Public );
        }
        #endregion //GetPropertyInfoArray

        #region GetString
		internal static string GetString( string name )
		{
			// Thin wrapper over SR. The overload below passes format arguments on to SR as well.
			return SR.GetString( name );
		} 
        #endregion //GetString

		#region GetString (overload)
		internal static string GetString( string name, params object[] args )
		{
			return SR.GetString( name, args );
		}
		#endregion  //GetString (overload)

        #endregion // Internal Static Methods
    }
}
