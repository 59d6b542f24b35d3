using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using Synetors.Controls.Editors;

namespace Synetors.Controls.Editors
{
    internal static class ReflectionExtensions
    {
        #region Internal Extensions

        #region CategoryNameAttributeValue
        /// <summary>
        /// Uses reflection to examine a certain propertyInfo for a value 
        /// specified via the category attribute.
        /// </summary>
        /// <param name="propertyInfo">The property for which the category needs to be determined</param>
        /// <returns>The category as specified by the CategoryAttribute, or the default category name if 
        /// one has not been applied</returns>
        internal static string CategoryNameAttributeValue(this PropertyInfo propertyInfo)
        {
            // Without a CategoryAttribute, the localized "DefaultCategoryName" resource is used.
            CategoryAttribute attribute = propertyInfo.GetAttribute<CategoryAttribute>();

            return attribute != null ? attribute.Category : PropertyGridUtilities.GetString("DefaultCategoryName");
        }
        #endregion //CategoryNameAttributeValue

        #region DefaultPropertyAttributeValue
        /// <summary>
        /// Uses reflection to examine a certain type for a value 
        /// specified via the default property attribute. 
        /// </summary>
        /// <param name="type">The type for which the default property needs to be determined</param>
        /// <returns>The default property name as specified by the DefaultPropertyAttribute, or an empty string if 
        /// one has not been applied</returns>
        internal static string DefaultPropertyAttributeValue(this Type type)
        {
            DefaultPropertyAttribute attribute = type.GetAttribute<DefaultPropertyAttribute>();

            return attribute != null ? attribute.Name : string.Empty;
        }
        #endregion //DefaultPropertyAttributeValue

        #region DescriptionAttributeValue
        /// <summary>
        /// Uses reflection to examine a certain propertyInfo for a value 
        /// specified via the description attribute. 
        /// </summary>
        /// <param name="propertyInfo">The property for which the description needs to be determined</param>
        /// <returns>The description as specified by the description attribute, or an empty string if 
        /// one has not been applied</returns>
        internal static string DescriptionAttributeValue(this PropertyInfo propertyInfo)
        {
            DescriptionAttribute attribute = propertyInfo.GetAttribute<DescriptionAttribute>();

            return attribute != null ? attribute.Description : string.Empty;
        }
        #endregion //DescriptionAttributeValue

        #region DisplayNameAttributeValue
        /// <summary>
        /// Uses reflection to examine a certain propertyInfo for a value 
        /// specified via the display name attribute. 
        /// </summary>
        /// <param name="propertyInfo">The property for which the display name needs to be determined</param>
        /// <returns>The display name as specified by the display name attribute, or an empty string 
        /// if one has not been applied</returns>
        internal static string DisplayNameAttributeValue(this PropertyInfo propertyInfo)
        {
            DisplayNameAttribute attribute = propertyInfo.GetAttribute<DisplayNameAttribute>();

            return attribute != null ? attribute.DisplayName : string.Empty;
        }
        #endregion //DisplayNameAttributeValue

        #region GetAttribute
        internal static T GetAttribute<T>(this PropertyDescriptor propertyDescriptor) where T : Attribute
        {
            // The first match is taken; when more than one attribute of T is present, the rest are
            // ignored.
            return GetAttributes<T>(propertyDescriptor).FirstOrDefault();
        }

        internal static IEnumerable<T> GetAttributes<T>(this PropertyDescriptor propertyDescriptor) where T : Attribute
        {
            // A null descriptor gives an empty sequence, so GetAttribute returns null and does not
            // throw.
            return propertyDescriptor != null ? propertyDescriptor.Attributes.OfType<T>() : Enumerable.Empty<T>();
        }

        internal static T GetAttribute<T>(this PropertyInfo propertyInfo) where T : Attribute
        {
            return GetAttributes<T>(propertyInfo).FirstOrDefault();
        }

        internal static IEnumerable<T> GetAttributes<T>(this PropertyInfo propertyInfo) where T : Attribute
        {
            // Inherit is true, so attributes declared on base class members are also found.
            return propertyInfo != null ? propertyInfo.GetCustomAttributes(typeof(T), true).OfType<T>() : Enumerable.Empty<T>();
        }

        internal static T GetAttribute<T>(this Type type) where T : Attribute
        {
            return GetAttributes<T>(type).FirstOrDefault();
        }

        internal static IEnumerable<T> GetAttributes<T>(this Type type) where T : Attribute
        {
            return type != null ? type.GetCustomAttributes(typeof(T), true).OfType<T>() : Enumerable.Empty<T>();
        }        
        #endregion //GetAttribute

        #region GetICollectionGenericType
        /// <summary>
        /// If the type implements ICollection&lt;T&gt; this returns the T otherwise null is returned.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static Type GetICollectionGenericType(this Type type)
        {
            // Quick check by short name first; the loop below then needs the full name to tell the
            // generic ICollection`1 from other interfaces with that name.
            if (!PropertyGridUtilities.GetDoesTypeImplementInterface(type, "ICollection", checkNonGenericVersion: false))
                return null;

            Type[] interfaces = type.GetInterfaces();

            foreach( var interfaceType  in interfaces)
            {
                // the full type name is used because the short name is not distinct enough
                if (interfaceType.FullName.Contains("System.Collections.Generic.ICollection") == false ||
                    !interfaceType.IsGenericType)
                    continue;

                Type[] arguments = interfaceType.GetGenericArguments();
                // Also returns T when the type itself is not an ICollection<T> but implements one,
                // e.g. List<int> gives Int32.
                if (arguments.Length == 1)
                    return arguments[0];
            }

            return null;
        } 
        #endregion //GetICollectionGenericType

        #region HasPublicParameterlessConstructor
        /// <summary>
        /// Determines whether the type has a parameterless public constructor.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static bool HasPublicParameterlessConstructor(this Type type)
        {
            // Only public instance constructors count, so a private or internal parameterless
            // constructor returns false.
            System.Reflection.ConstructorInfo[] constructors = type.GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

            foreach (var c in constructors)
            {
                if (c.GetParameters().Length < 1)
                    return true;
            }

            return false;
        }

        #endregion //HasPublicParameterlessConstructor

        #region IsBrowsableAttributeValue
        /// <summary>
        /// Uses reflection to examine a certain propertyInfo for a value 
        /// specified via the browsable attribute
        /// </summary>
        /// <param name="propertyInfo">The property info to be examined</param>
        /// <returns>The browsable value from the attribute, or true if one has not been applied</returns>
        internal static bool IsBrowsableAttributeValue(this PropertyInfo propertyInfo)
        {
            BrowsableAttribute attribute = propertyInfo.GetAttribute<BrowsableAttribute>();

            // A missing attribute counts as browsable.
            return attribute == null || attribute != null && attribute.Browsable;
        }
        #endregion //IsBrowsableAttributeValue

        #region IsNullableType
        /// <summary>
        /// Determines whether the specified type was declared Nullable
        /// </summary>
        /// <param name="type">The type to be checked</param>
        /// <returns>True if Nullable</returns>
        internal static bool IsNullableType(this Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
        #endregion //IsNullableType

        #region IsReadOnly
        /// <summary>
        /// Uses reflection to examine a certain propertyInfo for its "read only" state
        /// </summary>
        /// <param name="propertyInfo">The property info to be examined</param>
        /// <returns>True if the property is read only, as determined by whether write capability 
        /// is available, or a ReadOnlyAttribute has been applied, false if neither condition exists</returns>
        internal static bool IsReadOnly(this PropertyInfo propertyInfo)
        {
            bool returnValue = false;
            // A property with only a non-public setter counts as read-only, since
            // GetSetMethod(false) returns null for it.
            returnValue = !propertyInfo.CanWrite || (null == propertyInfo.GetSetMethod(false));

            if (!returnValue)
                returnValue = ReadOnlyAttributeValue(propertyInfo);

            return returnValue;
        }
        #endregion //IsReadOnly

        #region ReadOnlyAttributeValue
        /// <summary>
        /// Uses reflection to examine a certain propertyInfo for a value 
        /// specified via the read-only attribute
        /// </summary>
        /// <param name="propertyInfo">The property info to be examined</param>
        /// <returns>The IsReadOnly value from the attribute, or false if one has not been applied</returns>
        internal static bool ReadOnlyAttributeValue(this PropertyInfo propertyInfo)
        {
            ReadOnlyAttribute attribute = propertyInfo.GetAttribute<ReadOnlyAttribute>();

            return attribute != null && attribute.IsReadOnly;
        }
        #endregion //ReadOnlyAttributeValue

        #region IsMergableAttributeValue
        internal static bool IsMergableAttributeValue(this PropertyInfo propertyInfo)
        {
            MergablePropertyAttribute attribute = propertyInfo.GetAttribute<MergablePropertyAttribute>();

            // No attribute means the property may be merged when several objects are selected.
            return attribute == null || attribute != null && attribute.AllowMerge;
        } 

        internal static bool IsMergableAttributeValue(this PropertyDescriptor propertyDescriptor)
        {
            MergablePropertyAttribute attribute = propertyDescriptor.GetAttribute<MergablePropertyAttribute>();

            return attribute == null || attribute != null && attribute.AllowMerge;
        }
        #endregion //IsMergableAttributeValue

        #endregion//  Internal Extensions
    }
}
