/*
 * Static helpers for smart tag code. They build component resource URIs, look up properties and
 * methods by name (throwing when absent), turn hex or named color text into a Color or
 * SolidColorBrush, match resource URIs to image types by extension, and read Description
 * attributes. The methods are independent apart from color parsing, which chains StringToBrush to
 * HexStringToColor to ExtractHexDigits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Markup;
using System.IO;
using System.ComponentModel;
using Microsoft.Windows.Design.Model;
using Microsoft.Windows.Design.Metadata;
using Synetors.Windows.Design.SmartTagFramework;
using System.Windows.Media;
using System.Windows.Resources;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Reflection;



namespace Synetors.Windows.Design.SmartTagFramework
{
    /// <summary>
    /// Helper Utilities for the SmartTag components.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Helper function to convert a resource uri into the correct syntax based on the version of the .net 4.5 version.
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="resourcePath"></param>
        /// <returns></returns>
        public static Uri BuildEmbeddedResourceUri(Assembly assembly, string resourcePath)
        {
            if (assembly == null)
                throw new ArgumentNullException("assembly");

            if (resourcePath == null)
                throw new ArgumentNullException("resourcePath");

            string assemblyName = assembly.GetName().Name;

            // The capacity is only an estimate covering the slash and ";component/"; the builder
            // grows if needed. Example: assembly "Foo" with path "Images/a.png" gives the relative
            // URI "/Foo;component/Images/a.png".
            StringBuilder sb = new StringBuilder(assemblyName.Length + 15 + resourcePath.Length);

            sb.Append('/');
            sb.Append(assemblyName);
            sb.Append(";component/");
            sb.Append(resourcePath);

            return new Uri(sb.ToString(), UriKind.RelativeOrAbsolute);
        }


        public static PropertyDescriptor PropertyHelper(Type controlType, string propertyName)
        {
            // Lookup goes through TypeDescriptor, so it sees descriptor-provided properties as
            // well as reflected ones. A missing name throws ArgumentException whose parameter name
            // is the property name.
            PropertyDescriptor returnProperty = TypeDescriptor.GetProperties(controlType)[propertyName];
            //property not found!
            if (returnProperty == null)
            {
                throw new ArgumentException("Property not found!", propertyName);
            }

            return returnProperty;
        }

        public static MethodInfo MethodHelper(Type currentType, string methodName)
        {
            // Instance, static, public and non-public methods are all searched. Reflection's
            // GetMethod throws AmbiguousMatchException when the name is overloaded.
            MethodInfo returnVal = currentType.GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            if (returnVal == null)
            {
                throw new ArgumentException("Method not found!", methodName);
            }

            return returnVal;
        }

        public static Color HexStringToColor(string hexColor)
        {
            // Non-hex characters are stripped first, so "#FF336699" becomes "FF336699". Alpha is
            // required: six-digit "#336699" or three-digit forms are rejected.
            string appended = ExtractHexDigits(hexColor);
            if (appended.Length != 8)
            {
                throw new ArgumentException("The Color is not exactly 8 digits.");
            }

            string aColorStr = appended.Substring(0, 2);
            string rColorStr = appended.Substring(2, 2);
            string gColorStr = appended.Substring(4, 2);
            string bColorStr = appended.Substring(6, 2);

            Color retVal = new Color();
            try
            {
                // Example: "FF336699" gives A=255, R=51, G=102, B=153. Any parse failure is
                // rethrown as ArgumentException.
                byte aValue = byte.Parse(aColorStr, NumberStyles.HexNumber);
                byte rValue = byte.Parse(rColorStr, NumberStyles.HexNumber);
                byte gValue = byte.Parse(gColorStr, NumberStyles.HexNumber);
                byte bValue = byte.Parse(bColorStr, NumberStyles.HexNumber);

                retVal = Color.FromArgb(aValue, rValue, gValue, bValue);
            }
            catch
            {
                throw new ArgumentException("Color Conversion failed.");
            }

           
            return retVal;
        }

        public static Brush HexStringToBrush(string hexColor)
        {
            return new SolidColorBrush { Color = HexStringToColor(hexColor) };
        }

        public static Brush StringToBrush(string colorString)
        {
            SolidColorBrush retVal = new SolidColorBrush();
            // Only the first character decides the hex path. An empty string makes Substring throw
            // before any lookup.
            if (colorString.Substring(0, 1).Equals("#"))
            {
                retVal.Color = HexStringToColor(colorString);
                return retVal;
            }
            else
            {
                // Names are matched case-sensitively against DefaultColorNames. With no match, the
                // brush keeps the default Color value.
                foreach (NamedColor namedColor in EditorDataProvider.DefaultColorNames)
                {
                    if (namedColor.Name.Equals(colorString))
                    {
                        retVal.Color = namedColor.Color;
                        return retVal;
                    }
                }
            }

            return retVal;
        }

        public static string ExtractHexDigits(string input)
        {
            // remove any characters that are not digits (like #)
            Regex isHexOnly = new Regex(@"[abcdefABCDEF\d]+", RegexOptions.Compiled);
            string newNum = "";
            foreach (char c in input.ToCharArray())
            {
                if (isHexOnly.IsMatch(c.ToString())) newNum += c.ToString();
            }
            return newNum;
        }

        public static ResourceType FindResourceType(System.Uri uri, List<ResourceType> resourceTypes)
        {
            // The extension is everything from the last dot of the whole original string, dot
            // included. Example: "Images/logo.png" gives ".png". Matching is case-sensitive, so
            // ".PNG" finds nothing and null is returned.
            if (string.IsNullOrEmpty(uri.OriginalString))
                return null;
            
            int startLocation = uri.OriginalString.LastIndexOf(".");
            if (startLocation < 0)
                return null;

            string extension = uri.OriginalString.Substring(startLocation);
            foreach (ResourceType type in resourceTypes)
            {
                if (type.Extension.Equals(extension))
                    return type;
            }
            return null;
        } 

        public static List<ResourceType> GetImageTypes()
        {
            // A new list is built on every call, so callers may modify it. Both ".jpeg" and ".jpg"
            // are listed.
            List<ResourceType> resourceTypes = new List<ResourceType>{
                            new ResourceType(".bmp","Bitmap Image File"),
                            new ResourceType(".gif", "Graphical Interchange Format File"),
                            new ResourceType(".jpeg", "JPEG Image File"),
                            new ResourceType(".jpg", "JPEG Image File"),
                            new ResourceType(".png", "Portable Network Graphic"),
                            new ResourceType(".tiff", "Tagged Image File Format")
            
            };
            return resourceTypes;
        }


        /// <summary>
        /// Simple hack to get the value of the Description attribute on a property descriptor.
        /// </summary>
        /// <param name="property">ModelProperty</param>
        /// <returns>Description</returns>
        public static string GetDescriptionAttributeForProperty(ModelProperty property)
        {
            // A null property gives null, while a property without the attribute gives an empty
            // string. When several attributes exist, the first DescriptionAttribute wins.
            if (property == null)
                return null;

            IEnumerable<object> attributes = property.GetAttributes(typeof(DescriptionAttribute));
            if (attributes != null)
            {
                foreach (var attribute in attributes)
                {
                    DescriptionAttribute descriptionAttribute = attribute as DescriptionAttribute;
                    if (descriptionAttribute != null)
                    {
                        return descriptionAttribute.Description;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the value of the Description attribute for a property of the given type.
        /// </summary>
        /// <param name="owningType"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetDescriptionAttributeForProperty(Type owningType, string propertyName)
        {
            PropertyDescriptorCollection pdCollection = TypeDescriptor.GetProperties(owningType);
            if (pdCollection != null)
            {
                // The property name must exist on the type, because the indexer result is
                // dereferenced without a check.
                DescriptionAttribute descriptionAttribute = pdCollection[propertyName].Attributes[typeof(DescriptionAttribute)] as DescriptionAttribute;
                if (descriptionAttribute != null)
                {
                    return descriptionAttribute.Description;
                }
            }

            return string.Empty;
        }
    }
}
