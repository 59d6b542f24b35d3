/*
 * Three designer hooks each report a usage event to Utility.SendWebRequest, passing a RequestData
 * that pairs the control's assembly with a message, and each reports only once per key.
 * TelemetryDefaultInitializer fires when a control is created, TelemetryDesignModeValueProvider
 * fires when a design-mode property value is translated, and CategoryAttributeAnalytics fires when
 * a category name is localized. Every class keeps its keys in a static collection, so a key
 * reported once stays suppressed for as long as the process lives.
 * TelemetryDesignModeValueProvider.Initialize has to run before a provider is built, or the 4.0
 * design-assembly path registers no property.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace SilverlightDesignerCodeGenerator
{
    internal class RequestData
    {
        public Assembly Who { get; private set; }

        public string What { get; private set; }

        public RequestData(Assembly who, string what)
        {
            this.Who = who;
            this.What = what;
        }
    }

    internal class TelemetryDefaultInitializer : Microsoft.Windows.Design.Model.DefaultInitializer
    {
        // We are not clearing this list because we don't care between designer sessions
        private static HashSet<System.Tuple<System.Type, int>> _loggedControls = new HashSet<System.Tuple<System.Type, int>>();

        public override void InitializeDefaults(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.EditingContext context)
        {
            var view = item.View;
            // The key is the item type plus the hash of the view's platform object. It falls back
            // to the view itself, or to the item when there is no view. Add returns false for a
            // key already seen, so each instance is reported once.
            if (_loggedControls.Add(System.Tuple.Create(item.ItemType, (view != null ? (view.PlatformObject ?? view) : item).GetHashCode())))
            {
                Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "Creating Control " + item.ItemType.Name));
            }
            // Base defaults are applied whether or not anything was reported.
            base.InitializeDefaults(item, context);
        }      
    }

    internal class TelemetryDesignModeValueProvider : Microsoft.Windows.Design.Model.DesignModeValueProvider
    {
        private static HashSet<string> _loggedControls = new HashSet<string>();
        internal static System.Type FrameworkElementType = null;
        private static readonly bool IsVS2010;

        /// <summary>
        /// The design assembly's version picks which property the constructor watches: major 4,
        /// minor 0 sets the flag. If the version cannot be read, the flag is set as well.
        /// </summary>
        static TelemetryDesignModeValueProvider()
        {
            try
            {
                var version = typeof(Microsoft.Windows.Design.Features.FeatureAttribute).Assembly.GetName().Version;
                IsVS2010 = (version.Major == 4 && version.Minor == 0);
            }
            catch
            {
                IsVS2010 = true;
            }
        }

        /// <summary>
        /// On the flagged path, Tag is watched on the type found by Initialize, and nothing is
        /// registered if Initialize has not found one yet. Otherwise FlowDirection is watched,
        /// using a type identifier resolved through the XAML presentation namespace.
        /// </summary>
        public TelemetryDesignModeValueProvider()
        {
            if (IsVS2010)
            {
                if (FrameworkElementType != null)
                {
                    this.Properties.Add(TelemetryDesignModeValueProvider.FrameworkElementType, "Tag");
                }
            }
            else
            {
                var identifier = new Microsoft.Windows.Design.Metadata.TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement");
                this.Properties.Add(identifier, "FlowDirection");
            }
        }

        public override object TranslatePropertyValue(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.Metadata.PropertyIdentifier identifier, object value)
        {
            string controlName = item.ItemType.Name;
            // The key is the type name alone, so same-named types from different assemblies are
            // reported only once between them.
            if (_loggedControls.Add(controlName))
            {
                Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "DesignModeValue " + controlName));
            }
            // The value passes through unchanged, because the override only adds the report.
            return base.TranslatePropertyValue(item, identifier, value);
        }

        /// <summary>
        /// Walks up the base-type chain until it meets a type named FrameworkElement and stores it.
        /// Once one is stored, later calls return without doing anything.
        /// </summary>
        internal static void Initialize(System.Type type)
        {
            if (FrameworkElementType == null)
            {
                do
                {
                    if (type.Name == "FrameworkElement")
                    {
                        TelemetryDesignModeValueProvider.FrameworkElementType = type;
                    }
                    type = type.BaseType;
                } while (type != null && FrameworkElementType == null);
            }
        }
    }

    internal class CategoryAttributeAnalytics : CategoryAttribute
    { 
        /// <summary>
        /// Used as a set: only the keys matter and every value is null.
        /// </summary>
        private static Dictionary<string, object> sentItems = new Dictionary<string, object>();
        private readonly Assembly _assembly;
        private readonly string _control;

        public CategoryAttributeAnalytics(string description, Assembly assembly, string control) : base(description)
        {
            _assembly = assembly;
            _control = control;
        }

        protected override string GetLocalizedString(string value)
        {
            var output = base.GetLocalizedString(value);
            // The check is shared by all instances, so the first localization lookup for a control
            // name reports and later ones do not.
            if (!sentItems.ContainsKey(_control))
            {
                sentItems.Add(_control, null);
                Utility.SendWebRequest(new RequestData(_assembly, "Properties " + _control));
            }
            return output;
        }
    }
}
