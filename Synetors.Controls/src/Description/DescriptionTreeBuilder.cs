/*
 * Turns a Description object into a DescriptionTreeNode tree by reflection. CreateTree and
 * CreateTreeWithOptions both delegate to CreateTreeWithMoreOptions. That method asks
 * GetPropertyKeys which properties to visit and keeps only the Type property and the properties
 * the description reports as dirty. It then recurses into nested descriptions and into arrays that
 * hold them, but leaves rect, point and size descriptions as raw objects. Once a node is filled,
 * each of its items gets metadata from the TypeDescriptionContext, looked up by type name and
 * property name. DescriptionTreeBuilderOptions carries the flags in and reports back whether a
 * modified flag was seen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Data;
using System.Windows.Controls;
using System.Reflection;

namespace Synetors.Controls.Description
{
    internal class DescriptionTreeBuilder
    {
        /// <summary>
        /// Returns every public property, or the Type property followed by the dirty ones in the
        /// order they were set when preserveKeyOrder is true. In the ordered case, properties that were never set are
        /// excluded before the dirty check.
        /// </summary>
        public static PropertyInfo[] GetPropertyKeys(TypeDescriptionContext context, Description description_, bool preserveKeyOrder)
        {
            // Reflection returns the public properties of the runtime type, inherited ones
            // included. When preserveKeyOrder is false this array is returned unchanged, in
            // whatever order reflection gives.
            PropertyInfo[] classProps = description_.GetType().GetProperties();

            if (preserveKeyOrder)
            {
                var preservedOrderList = new List<PropertyInfo>();
                // Each dirty key must equal a property name exactly, because a key with no
                // matching property makes the map lookup below throw KeyNotFoundException.
                string[] keys = description_.GetDirtyKeysInOrder();

                var keyPropertyMap = new System.Collections.Generic.Dictionary<string, PropertyInfo>();
                for (int i = 0; i < classProps.Length; i++)
                    keyPropertyMap[classProps[i].Name] = classProps[i];

                // Type is never marked dirty but is always emitted, so it is included here.
                for (int i = 0; i < classProps.Length; i++)
                    if (classProps[i].Name.ToLower() == "type" && Array.IndexOf(keys, classProps[i].Name) < 0)
                        preservedOrderList.Add(classProps[i]);

                // Dirty keys follow in the order they were reported. For example, keys [Period]
                // give [Type, Period], while keys [Period, Type] give [Period, Type], because Type
                // was already among the keys and is not added twice.
                for (int i = 0; i < keys.Length; i++)
                    preservedOrderList.Add(keyPropertyMap[keys[i]]);

                return preservedOrderList.ToArray();
            }

            return classProps;
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public static DescriptionTreeNode CreateTree(TypeDescriptionContext context, Description description_)
        {
            // The defaults leave CheckModifiedFlag and ClearModifiedFlag false, so no modified
            // flag is read or cleared, and the options object is dropped after the call.
            return CreateTreeWithMoreOptions(context, description_, new DescriptionTreeBuilderOptions { PreserveKeyOrder = false});
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public static DescriptionTreeNode CreateTreeWithOptions(TypeDescriptionContext context, Description description_, bool preserveKeyOrder)
        {
            return CreateTreeWithMoreOptions(context, description_, new DescriptionTreeBuilderOptions {PreserveKeyOrder=preserveKeyOrder});
        }

        /// <summary>
        /// Returns false for rect, point and size descriptions, so those values stay in the node as
        /// the description objects themselves. Every other description becomes a child node.
        /// </summary>
        private static bool ShouldTransform(Description d)
        {
#pragma warning disable 168
            if (d is RectDescription || d is PointDescription || d is SizeDescription)
#pragma warning restore 168
                return false;

            return true;
        }

        [System.Runtime.CompilerServices.DontObfuscateAttribute]
        public static DescriptionTreeNode CreateTreeWithMoreOptions(TypeDescriptionContext context, Description description_, DescriptionTreeBuilderOptions options)
        {
            DescriptionTreeNode node = new DescriptionTreeNode();

            // A null description yields null rather than an empty node, and the node allocated
            // above is then discarded.
            if (description_ == null)
                return null;

            bool preserveKeyOrder = options.PreserveKeyOrder;
            bool checkModifiedFlag = options.CheckModifiedFlag;
            bool clearModifiedFlag = options.ClearModifiedFlag;

            // IsModified is OR-ed in, so one options object passed to several calls ends up true
            // if any of those descriptions was modified.
            if (checkModifiedFlag)
            {
                bool localIsModified = description_.IsDescriptionModified();
                options.IsModified = options.IsModified | localIsModified;
            }

            // The clear comes after the check in the same call, so the check sees the flag as it
            // stood on entry.
            if (clearModifiedFlag)
                description_.ClearIsDescriptionModified();

            PropertyInfo[] keys = GetPropertyKeys(context, description_, preserveKeyOrder);
            for (int i = 0; i < keys.Length; i++)
            {
                // The lower-case comparison matches Type in any casing. ToPascal keeps the dirty
                // key in the form the setters pass to MarkDirty, so a property named Period is
                // checked as Period.
                if (keys[i].Name.ToLower() == "type" || description_.IsDirty(ToPascal(keys[i].Name)))
                {
                    object value = keys[i].GetValue(description_, null);

                    if (value is Description && ShouldTransform((Description)value))
                    {
                        // Nested descriptions recurse through CreateTreeWithOptions, which builds
                        // fresh options carrying only PreserveKeyOrder. As a result, the modified
                        // flags of nested descriptions are never checked or cleared and never feed
                        // options.IsModified.
                        value = CreateTreeWithOptions(context, (Description)value, preserveKeyOrder);
                    }
                    // An array is copied into a new object array of the same length. Description
                    // elements are converted the same way as single values, and other elements,
                    // null included, are copied unchanged. For example, two convertible
                    // descriptions become an object array of two nodes.
                    if (value is Array)
                    {
                        IList list = (IList)value;
                        object[] values = new object[list.Count];
                        for (int k = 0; k < values.Length; k++)
                        {
                            object o = list[k];
                            if (o is Description && ShouldTransform((Description)o))
                            {
                                DescriptionTreeNode description = CreateTreeWithOptions(context, (Description)o, preserveKeyOrder);
                                values[k] = description;
                            }
                            else
                            {
                                values[k] = o;
                            }
                        }
                        value = values;
                    }
                    // The Type value becomes the node's own Type and is also added as an ordinary
                    // item below.
                    if (keys[i].Name.ToLower() == "type")
                    {
                        node.Type = (string)value;
                    }
                    node.Add(ToPascal(keys[i].Name), value);
                }
            }

            // now assign metadata to all the values
            if (node.Has("type"))
            {
                // This is the Type string added in the loop above; the cast assumes the Type
                // property returns a string.
                string type = (string)node.Get("type").Value;
                var items = node.Items();
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    item.Metadata = context.GetMetadata(type, item.PropertyName);
                }
            }

            return node;
        }

        /// <summary>
        /// Upper-cases only the first character, so xAxisRef becomes XAxisRef and Period is
        /// unchanged. Null returns null, and an empty string makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string ToPascal(string key_)
        {
            if (key_ == null)
                return null;

            return key_.Substring(0, 1).ToUpper() + key_.Substring(1);
        }
    }

    /// <summary>
    /// IsModified is the one output: the builder sets it only while CheckModifiedFlag is on and
    /// never resets it to false, so the caller chooses its starting value.
    /// </summary>
    internal class DescriptionTreeBuilderOptions
    {
        public bool PreserveKeyOrder { get; set; }
        public bool CheckModifiedFlag { get; set; }
        public bool ClearModifiedFlag { get; set; }
        public bool IsModified { get; set; }
    }
}
