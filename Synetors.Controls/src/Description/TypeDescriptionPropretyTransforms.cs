/*
 * Converts property values from descriptions into the values target properties take, using named
 * transforms that the constructor stores in a dictionary. Transform reads the transform name for
 * the platform from the action's property metadata and applies the matching function to the value
 * and the action. If the metadata, the name or a matching entry is missing, the value comes back
 * unchanged. Most transforms return one converted value. The text style transform instead returns
 * a TypeDescriptionPropretyTransformsMultipleSets holding four font property sets, built with the
 * family, weight and style transforms taken from the same dictionary.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    
    /// <summary>
    /// class TypeDescriptionPropretyTransforms
    /// </summary>
    class TypeDescriptionPropretyTransforms : ITypeDescriptionPropertyTransforms
    {
        /// <summary>
        /// Keyed by transform name. Each function takes the incoming value and the action being
        /// applied; some transforms read the action's property name, old value or tree nodes.
        /// </summary>
        private Dictionary<string, Func<object, DescriptionTreeAction, object>> _transforms = new Dictionary<string, Func<object, DescriptionTreeAction, object>>();

        /// <summary>
        /// Initializes a new instance of the TypeDescriptionPropretyTransforms class.
        /// </summary>
        public TypeDescriptionPropretyTransforms()
        {
            //Visibility to Boolean
            this._transforms["VisibilityToBooleanTransform"] = (l, m) =>
            {
                // A case-insensitive match with "visible"; any other text, such as "Collapsed" or
                // "Hidden", gives false.
                return (l.ToString().ToLower() == "visible") ? true : false;
            };
            this._transforms["NonStringPrimitive"] = (l, m) =>
            {
                // Values that are not strings are returned as they are.
                object o = l;
                if(o is String)
                {
					//Strip the date prefix, e.g. "@d:yyyy-MM-dd"
					if(((string)o).StartsWith("@d:")) {
						// Removes only the three-character prefix and leaves the rest for the
						// parses below.
						o = ((string)o).Substring(3);
					}
                    DateTime dt;
                    double dbl;
                    // Numeric text such as "1.5" also parses as a date, so text that reads as a
                    // number in the invariant form the descriptions are written in is a number.
                    if(double.TryParse((String)o, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dbl))
                    {
                        return dbl;
                    }
                    // Then the date, then a number in the current culture; anything else is
                    // returned unchanged.
                    if(DateTime.TryParse((String)o, out dt))
                    {
                        return dt;
                    }
                    if(double.TryParse((String)o, out dbl))
                    {
                        return dbl;
                    }
                }
                // A prefixed string that parses as nothing is returned with its prefix already
                // stripped.
                return o;
            };
            //Milliseconds to timespan
            this._transforms["TimespanTransform"] = (l, m) =>
            {
                // Int64, Int32 and Double values are read as milliseconds. A double is truncated
                // toward zero, so 1500.9 becomes 1500 and gives 1.5 seconds. Any other type,
                // including null or a string, leaves val at 0 and gives TimeSpan.Zero.
                Int64 val = 0;
                if(l is Int64)
                {
                    val = (Int64)l;
                }
                if(l is Int32)
                {
                    val = (Int32)l;
                }
                if(l is Double)
                {
                    val = (Int64)((Double)l);
                }
                return TimeSpan.FromMilliseconds((Double)val);
            };
            //Text style
            this._transforms["TextStyleTransform"] = (l, m) =>
            {
                //Determine new attributes and value of TextStyle
                //Set them all on the target
                String propertyName = m.PropertyName;
                // The sibling property names replace "TextStyle" in the action's property name, so
                // "LabelTextStyle" gives "LabelFontFamily", "LabelFontSize", "LabelFontWeight" and
                // "LabelFontStyle".
                String fontFamilyPropertyName = propertyName.Replace("TextStyle", "FontFamily");
                String fontSizePropertyName = propertyName.Replace("TextStyle", "FontSize");
                String fontWeightPropertyName = propertyName.Replace("TextStyle", "FontWeight");
                String fontStylePropertyName = propertyName.Replace("TextStyle", "FontStyle");

                // Defaults for any part the CSS font string leaves out. The parser signals a
                // missing size with NaN.
                string fontFamilyValue = "Verdana";
                string fontStyleValue = "Normal";
                string fontWeightValue = "Normal";
                double fontSizeValue = 14.0;
                Synetors.FontStringInfo i = Synetors.FontStringUtil.ParseCSSFontString((String)l);
                if(i.FontFamily != null)
                {
                    fontFamilyValue = i.FontFamily;
                }
                if(i.FontStyle != null)
                {
                    fontStyleValue = i.FontStyle;
                }
                if(i.FontWeight != null)
                {
                    fontWeightValue = i.FontWeight;
                }
                if(!double.IsNaN(i.FontSize))
                {
                    fontSizeValue = i.FontSize;
                }

                string fontFamilyValueOld = "Verdana";
                string fontStyleValueOld = "Normal";
                string fontWeightValueOld = "Normal";
                double fontSizeValueOld = 14.0;
                // The old values are parsed from the action's old value; when there is none, as on
                // a first set, the defaults above stand.
                Synetors.FontStringInfo io = Synetors.FontStringUtil.ParseCSSFontString((String)m.OldValue) ?? new Synetors.FontStringInfo() { FontSize = double.NaN };
                if(io.FontFamily != null)
                {
                    fontFamilyValueOld = io.FontFamily;
                }
                if(io.FontStyle != null)
                {
                    fontStyleValueOld = io.FontStyle;
                }
                if(io.FontWeight != null)
                {
                    fontWeightValueOld = io.FontWeight;
                }
                if(!double.IsNaN(io.FontSize))
                {
                    fontSizeValueOld = io.FontSize;
                }

                // Four entries in the order family, size, weight, style, each with converted old
                // and new values. The size passes through as a double without a transform.
                TypeDescriptionPropretyTransformsMultipleSets result = new TypeDescriptionPropretyTransformsMultipleSets();
                TypeDescriptionPropretyTransformsMultipleSetsInfo info = new TypeDescriptionPropretyTransformsMultipleSetsInfo();
                info.PropertyName = fontFamilyPropertyName;
                // These transforms are looked up when this lambda runs, so they only need to be in
                // the dictionary by then, not when the lambda is created.
                info.OldValue = this._transforms["FontFamilyTransform"](fontFamilyValueOld, null);
                info.NewValue = this._transforms["FontFamilyTransform"](fontFamilyValue, null);
                result.Actions.Add(info);

                info = new TypeDescriptionPropretyTransformsMultipleSetsInfo();
                info.PropertyName = fontSizePropertyName;
                info.OldValue = (double)fontSizeValueOld;
                info.NewValue = (double)fontSizeValue;
                result.Actions.Add(info);

                info = new TypeDescriptionPropretyTransformsMultipleSetsInfo();
                info.PropertyName = fontWeightPropertyName;
                info.OldValue = this._transforms["FontWeightTransform"](fontWeightValueOld, null);
                info.NewValue = this._transforms["FontWeightTransform"](fontWeightValue, null);
                result.Actions.Add(info);

                info = new TypeDescriptionPropretyTransformsMultipleSetsInfo();
                info.PropertyName = fontStylePropertyName;
                info.OldValue = this._transforms["FontStyleTransform"](fontStyleValueOld, null);
                info.NewValue = this._transforms["FontStyleTransform"](fontStyleValue, null);
                result.Actions.Add(info);

                return result;
            };
                // The changed side comes from the property name. Names are tested in the order
                // Left, Top, Right, Bottom and a later match wins; a name with no side returns the
                // value unchanged.
                this._transforms["ThicknessTransform"] = (l, m) =>
                {
                    //Combine the changed side with the other sides known on the nodes
                    String propertyName = m.PropertyName;
                    String sidePart = null;
                    if (propertyName.Contains("Left"))
                    {
                        sidePart = "Left";
                    }
                    if (propertyName.Contains("Top"))
                    {
                        sidePart = "Top";
                    }
                    if (propertyName.Contains("Right"))
                    {
                        sidePart = "Right";
                    }
                    if (propertyName.Contains("Bottom"))
                    {
                        sidePart = "Bottom";
                    }
                    if (sidePart == null)
                    {
                        return l;
                    }
                    // The sibling names swap the side word, so "MarginLeft" gives "MarginTop",
                    // "MarginRight" and "MarginBottom".
                    string propLeft = propertyName.Replace(sidePart, "Left");
                    string propTop = propertyName.Replace(sidePart, "Top");
                    string propRight = propertyName.Replace(sidePart, "Right");
                    string propBottom = propertyName.Replace(sidePart, "Bottom");
                    // A side with no value anywhere stays NaN in the resulting Thickness.
                    double left = Double.NaN;
                    double top = Double.NaN;
                    double right = Double.NaN;
                    double bottom = Double.NaN;

                    if(m.TargetNode.Has(propLeft))
                    {
                        left = (Double)m.TargetNode.Get(propLeft).Value;
                    }
                    if(m.TargetNode.Has(propTop))
                    {
                        top = (Double)m.TargetNode.Get(propTop).Value;
                    }
                    if(m.TargetNode.Has(propRight))
                    {
                        right = (Double)m.TargetNode.Get(propRight).Value;
                    }
                    if(m.TargetNode.Has(propBottom))
                    {
                        bottom = (Double)m.TargetNode.Get(propBottom).Value;
                    }
                    // Values on the current node override those on the target node, and the
                    // incoming value overrides both for the changed side. For example, target Left
                    // 1 and Top 2, current Top 5 and an incoming Right of 3 give Thickness(1, 5,
                    // 3, NaN).
                    if(m.CurrentNode != null)
                    {
                        if(m.CurrentNode.Has(propLeft))
                        {
                            left = (Double)m.CurrentNode.Get(propLeft).Value;
                        }
                        if(m.CurrentNode.Has(propTop))
                        {
                            top = (Double)m.CurrentNode.Get(propTop).Value;
                        }
                        if(m.CurrentNode.Has(propRight))
                        {
                            right = (Double)m.CurrentNode.Get(propRight).Value;
                        }
                        if(m.CurrentNode.Has(propBottom))
                        {
                            bottom = (Double)m.CurrentNode.Get(propBottom).Value;
                        }
                    }

                    switch(sidePart)
                    {
                        case "Left":
                            left = (double)l;
                            break;
                        case "Top":
                            top = (Double)l;
                            break;
                        case "Right":
                            right = (Double)l;
                            break;
                        case "Bottom":
                            bottom = (Double)l;
                            break;
                    }
                    return new Thickness(left, top, right, bottom);
                };
                this._transforms["DimensionTransform"] = (l, m) =>
                {
                    // A null value gives NaN. "120px" has every "px" removed and parses to 120 in
                    // the current culture.
                    String val = (String)l;
                    if(val == null)
                    {
                        return Double.NaN;
                    }
                    if(val.EndsWith("px"))
                    {
                        val = val.Replace("px","");
                    }
                    double result = double.NaN;
                    // Text that does not parse as a number, such as "auto", gives NaN (automatic
                    // size), not the 0 that TryParse writes to its out value on failure.
                    return Double.TryParse(val, out result) ? result : double.NaN;
                };
                this._transforms["AxisLabelTransform"] = (l, m) =>
                {
                    String val = (String)l;
                    if(val == null)
                    {
                        return null;
                    }
                    // Text without a brace is wrapped, so "Value" becomes "{Value}". Text that
                    // already contains "{" is kept as it is, and null stays null.
                    if(!val.Contains("{"))
                    {
                        return "{" + val + "}";
                    }
                    return val;
                };
                this._transforms["FontFamilyTransform"] = (l, m) =>
                {
                    String val = (String)l;
                    if(val == null)
                    {
                        return null;
                    }
                    // A font from the registry takes precedence over building a FontFamily from
                    // the name.
                    object mappedValue = Synetors.Controls.Description.FontRegistry.Instance.GetFont(val);
                    if (mappedValue != null)
                    {
                        return (FontFamily)mappedValue;
                    }
                        return new FontFamily(val);
                };
                this._transforms["FontStyleTransform"] = (l, m) =>
                {
                    string val = (string)l;
                    if(val == null)
                    {
                        return FontStyles.Normal;
                    }
                    // Compared in lower case, so "Italic" and "ITALIC" both match. Only "italic"
                    // yields Italic; null or any other text, such as "oblique", yields Normal.
                    val = val.ToLower();
                    switch(val)
                    {
                        case "normal":
                            return FontStyles.Normal;
                            
                        case "italic":
                            return FontStyles.Italic;
                        default:
                            return FontStyles.Normal;
                    }
                };
                this._transforms["FontWeightTransform"] = (l, m) =>
                {
                    string val = (string)l;
                    if(val == null)
                    {
                        return FontWeights.Normal;
                    }
                    // Only "bold", in any case, yields Bold. Null and all other text, including
                    // numeric weights such as "700", yield Normal.
                    val = val.ToLower();
                    switch(val)
                    {
                        case "normal":
                            return FontWeights.Normal;
                            
                        case "bold":
                            return FontWeights.Bold;
                        default:
                            return FontWeights.Normal;
                    }
                };
                this._transforms["ObjectArrayTransform"] = (l, m) =>
                {
                    // Copies any IList, such as a List<object>, element by element into a new
                    // object[] of the same length. A value that is not an IList, including null,
                    // is returned unchanged.
                    System.Collections.IList lst = (l as System.Collections.IList);
                    if(lst == null)
                    {
                        return l;
                    }
                    object[] av = new object[lst.Count];
                    for(int i = 0; i < lst.Count; i++)
                    {
                        av[i] = lst[i];
                    }
                    return av;
                };
        }
        /// <summary>
        /// Apply transform based on setting in propertyMetaData and action propertyMetaData
        /// </summary>
        /// <param name="platform">The TypeDescriptionPlatform target.</param>
        /// <param name="propertyValue">The object property value.</param>
        /// <param name="action">The DescriptionTreeAction.</param>
        public object Transform(TypeDescriptionPlatform platform, object propertyValue, DescriptionTreeAction action)
        {
            TypeDescriptionMetadata propertyMetaData = action.PropertyMetadata;
            if(propertyMetaData == null)
            {
                return propertyValue;
            }
            // The name can differ by platform. A name with no registered transform leaves the
            // value unchanged instead of failing.
            string transformName = propertyMetaData.GetTransformName(platform);
            if(transformName != null && this._transforms.ContainsKey(transformName))
            {
                return this._transforms[transformName](propertyValue, action);
            }
            return propertyValue;
        }
    }

}
