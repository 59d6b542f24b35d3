/*
 * Describes a grid's grouping state as a by-value object made of grouping expressions, per-group
 * expansion entries and a default-expanded flag, and registers its metadata. Every setter stores
 * the value and calls MarkDirty with the property name. The metadata class builds one shared
 * dictionary and registers both element types once per context. It then registers a factory and
 * the dictionary under WebGroupingState.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebGroupingStateDescription
        : Description
    {
        public virtual string Type
        {
            get
            {
                return "WebGroupingState";
            }
        }

        public WebGroupingStateDescription() { }

        /// <summary>
        /// The array reference is stored as given. Changing its elements later does not call
        /// MarkDirty; only assigning a new array does.
        /// </summary>
        [ClientName("expressions")]
        public WebGroupingExpressionDescription[] Expressions
        {
            get
            {
                return _expressions;
            }
            set
            {
                _expressions = value;
                MarkDirty("Expressions");
            }
        }

        WebGroupingExpressionDescription[] _expressions;

        /// <summary>
        /// This is the same rule as Expressions: a null or replaced array is recorded, but changes
        /// inside the array are not.
        /// </summary>
        [ClientName("expansion")]
        public WebGroupByExpandStateDescription[] Expansion
        {
            get
            {
                return _expansion;
            }
            set
            {
                _expansion = value;
                MarkDirty("Expansion");
            }
        }

        WebGroupByExpandStateDescription[] _expansion;

        /// <summary>
        /// The backing field starts as false until the setter is used.
        /// </summary>
        [ClientName("defaultExpanded")]
        public bool DefaultExpanded
        {
            get
            {
                return _defaultExpanded;
            }
            set
            {
                _defaultExpanded = value;
                MarkDirty("DefaultExpanded");
            }
        }

        bool _defaultExpanded;
        /// <summary>
        /// The alias matches the GroupingState name stored under __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "GroupingState";
    }

    public class WebGroupingStateDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// Both element-type registrations run only after the seen mark is set. A context that
        /// already reports the mark therefore skips them.
        /// </summary>
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            WebGroupingExpressionDescriptionMetadata.Register(context);
            WebGroupByExpandStateDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Each array entry names the element description type, and that type is registered in
        /// EnsureMetadata. The flags under __isPlainObject, __isTSPlainInterface and
        /// __marshalByValue are set here but not on the grid cell event args.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:GroupingState";
            metadata["__packageNameWC"] = @"String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["__isTSPlainInterface"] = @"Boolean";
            metadata["Expressions"] = @"Array:WebGroupingExpressionDescription:GroupingExpression";
            metadata["Expansion"] = @"Array:WebGroupByExpandStateDescription:GroupByExpandState";
            metadata["DefaultExpanded"] = @"Boolean";
        }

        /// <summary>
        /// Entries are added to the dictionary only on first use. Later calls pass the same
        /// instance to context.Register.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebGroupingState", () =>
            {
                return new WebGroupingStateDescription();
            });
            context.Register("WebGroupingState", _metadata);
        }


    }
}
