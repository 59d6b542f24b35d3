/*
 * Queues anonymous usage reports from design-time hooks and can also log them to a text file in
 * the temp folder. The initializer, the design-mode value provider and the category attribute each
 * build a RequestData and pass it to SendWebRequest. SendWebRequest runs ThreadSendWebRequest on a
 * thread-pool thread. That worker reads per-user registry settings and sends a JSON PUT only when
 * the feedback flag is true. It absorbs every exception and logs it only when logging is on.
 * Static sets record what was already reported, so repeats are skipped.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using System.Windows;
using System.Reflection;
using System.Collections.Generic;

namespace Synetors.Controls.Schedules.XamGanttDesign
{
    internal static class Utility
    {
        /// <summary>
        /// Returns at once and the request runs later, so the designer never waits on the network
        /// or sees its errors.
        /// </summary>
        internal static void SendWebRequest(RequestData requestData)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadSendWebRequest), requestData);
        }

        /// <summary>
        /// Shared lock that serializes Log calls from concurrent worker threads so their lines are
        /// not interleaved in the file.
        /// </summary>
        private static readonly object _object = new object();

        internal static void Log(string textToLog)
        {
            lock (_object)
            {
                // AppendText creates the file if it does not exist. The writer is disposed inside
                // the lock, so the next caller can open the file.
                using (StreamWriter w = File.AppendText($"{Path.GetTempPath()}IGTelemetryLog.txt"))
                {
                    w.WriteLine(DateTime.Now.ToString() + ": " + textToLog);
                }
            }
        }

        internal static void ThreadSendWebRequest(Object stateInfo)
        {
            // All three settings start off or empty, so a missing key or value means nothing is
            // sent and nothing is logged.
            var logging = false;
            var allowed = false;
            var id = string.Empty;
            try
            {
                RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Software\\Infragistics\\Feedback", false);
                if (registryKey != null)
                {
                    var regValue = registryKey.GetValue("AnonymousFeedback");
                    if (regValue != null)
                    {
                        // For example, a DWORD 1 or the string "True" gives true. A value that
                        // cannot be converted throws before logging is read, so the catch records
                        // nothing.
                        allowed = Convert.ToBoolean(regValue);
                    }

                    regValue = registryKey.GetValue("Logging");
                    if (regValue != null)
                    {
                        logging = Convert.ToBoolean(regValue);
                    }

                    regValue = registryKey.GetValue("ID");
                    if (regValue != null)
                    {
                        id = Convert.ToString(regValue);
                    }
                }

                // stateInfo must be a RequestData; any other object makes this cast throw, and the
                // catch absorbs the exception.
                if (logging) Log("Start: " + ((RequestData)stateInfo).Who.FullName);

                if (allowed)
                {
                    var version = ((RequestData)stateInfo).Who.GetName().Version;
                    var request = (RequestData)stateInfo;

                    var webRequest = (HttpWebRequest)WebRequest.Create("http://telemetry.vendor.example/collect");
                    webRequest.ContentType = "application/json";
                    webRequest.Method = "PUT";
                    webRequest.KeepAlive = false;

                    var encoding = new ASCIIEncoding();
                    const string product = "WPF";
                    const string suffix = " for WPF - Design Assembly";
                    var control = "Gantt Component" + suffix;
                    // Appending the suffix and then removing it leaves control as "Gantt
                    // Component".
                    control = control.Replace(suffix, String.Empty);
                    // Who joins the requesting assembly's full name with the host process's
                    // product name and version. GUID is the registry ID, or empty when that value
                    // is not set.
                    var content = "{\"Product\":\"" + product + "\",\"Control\":\"" + control + "\", \"Version\":\"" + version.ToString() + "\", \"Who\":\"" + request.Who + ", " + ProductName + ", " + ProductVersion + "\", \"What\":\"" + request.What + "\", \"GUID\":\"" + id + "\"}";
                    if (logging) Log(content);
                    // ASCIIEncoding writes '?' for any non-ASCII character, so the byte count
                    // equals the character count and matches ContentLength.
                    byte[] bytes = encoding.GetBytes(content);
                    webRequest.ContentLength = bytes.Length;
                    using (Stream requestStream = webRequest.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Length);
                    }
                    // The response is requested only to complete the exchange; an error status
                    // surfaces as a WebException, which the catch handles, and the body is
                    // ignored.
                    using (WebResponse webResponse = webRequest.GetResponse())
                    {
                    }
                }
                if (logging) Log("End: " + ((RequestData)stateInfo).Who.FullName);
            }
            catch (Exception e)
            {
                if (logging) Log(e.ToString());
            }
        }

        /// <summary>
        /// Must stay above ProductName and ProductVersion, because static initializers run in
        /// textual order. All three are read once from the host process's main module.
        /// </summary>
        private static FileVersionInfo currentProcessFileVersionInfo = Process.GetCurrentProcess().MainModule.FileVersionInfo;
        /// <summary>
        /// Falls back to FileDescription when the main module reports no product name.
        /// </summary>
        private static string ProductName = String.IsNullOrEmpty(currentProcessFileVersionInfo.ProductName) ? currentProcessFileVersionInfo.FileDescription : currentProcessFileVersionInfo.ProductName;
        private static string ProductVersion = currentProcessFileVersionInfo.ProductVersion;

        internal static void AddTelemetryAttributes(Microsoft.Windows.Design.Metadata.AttributeTableBuilder builder, Type type)
        {
            // Runs first so FrameworkElementType is already known when the designer later
            // constructs the provider.
            TelemetryDesignModeValueProvider.Initialize(type);
            builder.AddCustomAttributes(type
                , new Microsoft.Windows.Design.Features.FeatureAttribute(typeof(TelemetryDefaultInitializer))
                , new Microsoft.Windows.Design.Features.FeatureAttribute(typeof(TelemetryDesignModeValueProvider))
            );
        }

    }

    internal class TelemetryDefaultInitializer : Microsoft.Windows.Design.Model.DefaultInitializer
    {
        /// <summary>
        /// Keyed by item type plus the hash of the view's platform object, or of the view, or of
        /// the model item when there is no view. This makes the key per instance rather than per
        /// type.
        /// </summary>
        static HashSet<Tuple<Type, int>> _loggedControls = new HashSet<Tuple<Type, int>>();
        public override void InitializeDefaults(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.EditingContext context)
        {
            var viewItem = item.View;
            if (_loggedControls.Add(Tuple.Create(item.ItemType, (viewItem != null) ? (viewItem.PlatformObject ?? (object)viewItem).GetHashCode() : ((object)item).GetHashCode())))
            {
                Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "Creating Control " + item.ItemType.Name));
            }
            base.InitializeDefaults(item, context);
        }
    }

    internal class TelemetryDesignModeValueProvider : DesignModeValueProvider
    {
        private static HashSet<string> _loggedControls = new HashSet<string>();
        internal static Type FrameworkElementType;

        /// <summary>
        /// True only when the feature assembly's version is exactly 4.0, or when reading that
        /// version fails.
        /// </summary>
        private static readonly bool IsVS2010;
        static TelemetryDesignModeValueProvider()
        {
            try
            {
                var version = typeof(FeatureAttribute).Assembly.GetName().Version;
                IsVS2010 = version.Major == 4 && version.Minor == 0;
            }
            catch { IsVS2010 = true; } //fallback for old versions
        }

        public TelemetryDesignModeValueProvider()
        {
            // On this path it watches Tag on the FrameworkElement type found by Initialize, and
            // watches nothing if none was found. Otherwise it names FrameworkElement by XAML
            // namespace and watches FlowDirection.
            if (IsVS2010)
            {
                if (FrameworkElementType != null)
                    Properties.Add(FrameworkElementType, "Tag");
            }
            else
            {
                var fe = new TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement");
                Properties.Add(fe, "FlowDirection");
            }
        }

        public override object TranslatePropertyValue(ModelItem item, PropertyIdentifier identifier, object value)
        {
            string type = item.ItemType.Name;
            // Add returns false for a type name already seen, so each control type is reported
            // once. The value is passed to the base unchanged.
            if (_loggedControls.Add(type))
            {
                Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "DesignModeValue " + type));
            }
            return base.TranslatePropertyValue(item, identifier, value);
        }

        internal static void Initialize(Type type)
        {
            // Walks BaseType upward until it finds a class named FrameworkElement or reaches the
            // end of the chain. For example, starting from a class derived from Control, it checks
            // that class, then Control, then FrameworkElement, and stops. Once the field is set,
            // later calls do nothing.
            if (FrameworkElementType == null)
            {
                do
                {
                    if (type.Name == "FrameworkElement")
                    {
                        FrameworkElementType = type;
                    }
                    type = type.BaseType;
                }
                while (type != null && FrameworkElementType == null);
            }
        }
    }

    internal class CategoryAttributeAnalytics : CategoryAttribute
    {
        private readonly System.Reflection.Assembly _assembly;
        private readonly string _control;
        /// <summary>
        /// Static and keyed by control name, so only the first category attribute of a control to
        /// localize sends a report.
        /// </summary>
        private static Dictionary<string, object> sentItems = new Dictionary<string, object>();

        public CategoryAttributeAnalytics(string description, System.Reflection.Assembly assembly, string control) : base(description)
        {
            this._assembly = assembly;
            this._control = control;
        }

        protected override string GetLocalizedString(string value)
        {
            // The localized text is returned unchanged; sending the report is only a side effect
            // of the lookup.
            var retVal = base.GetLocalizedString(value);
            if (!sentItems.ContainsKey(_control))
            {
                sentItems.Add(_control, null);
                Utility.SendWebRequest(new RequestData(_assembly, "Properties " + this._control));
            }
            return retVal;
        }
    }
}
