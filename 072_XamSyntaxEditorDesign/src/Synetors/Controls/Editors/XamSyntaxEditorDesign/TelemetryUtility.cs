/*
 * Collects design-time usage reports and sends them off the calling thread. Callers build a
 * RequestData (an assembly plus an action label) and pass it to Utility.SendWebRequest, which
 * queues ThreadSendWebRequest on the thread pool. That method reads the opt-in and logging
 * switches from the current user's registry and PUTs a JSON record only when feedback is enabled.
 * The designer initializer and the design-mode value provider raise reports when controls are
 * created or values translated, and each deduplicates through its own static set.
 * AddTelemetryAttributes wires both onto a control type after calling Initialize.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Net;
using System.Reflection;
using System.Collections.Generic;

using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Features;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Metadata;
using Microsoft.Windows.Design.Model;
using Microsoft.Win32;

namespace Synetors.Controls.Editors.XamSyntaxEditorDesign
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

    internal static class Utility
    {
        internal static void SendWebRequest(RequestData requestData)
        {
            // Returns at once, and the work item runs on a pool thread. The caller never waits on
            // registry, file or network I/O, and ThreadSendWebRequest catches its own exceptions.
            ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadSendWebRequest), requestData);
        }

        internal static void AddTelemetryAttributes(AttributeTableBuilder builder, System.Type type)
        {
            // Runs before the attributes are registered, so FrameworkElementType is already
            // resolved when the designer constructs a TelemetryDesignModeValueProvider and takes
            // the IsVS2010 branch.
            TelemetryDesignModeValueProvider.Initialize(type);
            builder.AddCustomAttributes(type, new FeatureAttribute(typeof(TelemetryDefaultInitializer)), new FeatureAttribute(typeof(TelemetryDesignModeValueProvider)));
        }

        /// <summary>
        /// Serializes Log across pool threads, so concurrent appends to the one temp file neither
        /// interleave nor collide on the file handle.
        /// </summary>
        private static readonly Object _object = new Object();

        internal static void Log(string textToLog)
        {
            lock (_object)
            {
                // Appends one timestamped line per call, creating the file if it is absent. The
                // writer is disposed inside the lock, which releases the file before the next
                // caller enters.
                using (StreamWriter streamWriter = File.AppendText(Path.GetTempPath() + "IGTelemetryLog.txt"))
                    streamWriter.WriteLine(DateTime.Now.ToString() + ": " + textToLog);
            }
        }

        /// <summary>
        /// Read once at type initialization. These values describe the host process, not the
        /// control assembly, and the product name falls back to the file description when it is
        /// empty.
        /// </summary>
        private static FileVersionInfo currentProcessFileVersionInfo = Process.GetCurrentProcess().MainModule.FileVersionInfo;
        private static string ProductName = (string.IsNullOrEmpty(currentProcessFileVersionInfo.ProductName) ? currentProcessFileVersionInfo.FileDescription : currentProcessFileVersionInfo.ProductName);
        private static string ProductVersion = currentProcessFileVersionInfo.ProductVersion;

        internal static void ThreadSendWebRequest(Object stateInfo)
        {
            // With no registry key or values, these defaults mean nothing is sent and nothing is
            // logged.
            bool isAnonymousFeedback = false;
            bool isLogEnabled = false;
            string UUID = string.Empty;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Synetors\Feedback", false);
                if (key != null)
                {
                    Object setting = key.GetValue("AnonymousFeedback");
                    if (setting != null)
                        isAnonymousFeedback = System.Convert.ToBoolean(setting);
                    setting = key.GetValue("Logging");
                    if (setting != null)
                        isLogEnabled = System.Convert.ToBoolean(setting);
                    setting = key.GetValue("ID");
                    if (setting != null)
                        UUID = System.Convert.ToString(setting);
                }

                if (isLogEnabled)
                    Log("Start: " + ((RequestData)stateInfo).Who.FullName);

                // Only this flag allows network traffic. Logging alone writes to the temp file and
                // sends nothing.
                if (isAnonymousFeedback)
                {
                    Assembly assembly = ((RequestData)stateInfo).Who;
                    Version assemblyVersion = assembly.GetName().Version;

                    RequestData requestData = (RequestData)stateInfo;

                    HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create("http://telemetry.vendor.example/collect");
                    req.ContentType = "application/json";
                    req.Method = "PUT";
                    req.KeepAlive = false;
                    ASCIIEncoding encoding = new ASCIIEncoding();

                    string product = "WPF";
                    // Removing the suffix leaves "SyntaxEditor Component" as the control field.
                    string control = "SyntaxEditor Component for WPF - Design Assembly".Replace(" for WPF - Design Assembly", string.Empty);
                    // The Who field joins the assembly's full name (from Assembly.ToString), the
                    // host product name and the host version with commas inside a single string
                    // value.
                    string json = "{" +
                                    "\"Product\":\"" + product + "\"" +
                                      ",\"Control\":\"" + control + "\"" +
                                      ", \"Version\":\"" + assemblyVersion.ToString() + "\"" +
                                      ", \"Who\":\"" + requestData.Who + ", " + ProductName + ", " + ProductVersion + "\"" +
                                      ", \"What\":\"" + requestData.What + "\"" +
                                      ", \"GUID\":\"" + UUID + "\"" +
                                    "}";
                    if (isLogEnabled)
                        Log(json);
                    // ASCII encoding turns each non-ASCII character into '?' as one byte, so the
                    // byte count used for ContentLength matches the encoded body exactly.
                    byte[] data = encoding.GetBytes(json);
                    req.ContentLength = data.Length;
                    using (Stream send = req.GetRequestStream())
                        send.Write(data, 0, data.Length);
                    // GetResponse completes the request and waits for the reply. The body is
                    // ignored, so the empty block just disposes the response, and a non-success
                    // status throws WebException into the catch below.
                    using (WebResponse response = req.GetResponse())
                    {
                    }
                }

                if (isLogEnabled)
                    Log("End: " + ((RequestData)stateInfo).Who.FullName);
            }
            catch (Exception e)
            {
                if (isLogEnabled)
                {
                    // Writing the log can itself throw, for example on a locked file. It is
                    // wrapped so no exception escapes the pool thread, where an unhandled
                    // exception would end the process.
                    try
                    {
                        Log(e.ToString());
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }

    internal class TelemetryDefaultInitializer : DefaultInitializer
    {
        /// <summary>
        /// Keys pair the control type with the hash of its live view object, or of the model item
        /// when there is no view, so each distinct instance reports once.
        /// </summary>
        private static HashSet<Tuple<Type, int>> _loggedControls = new HashSet<Tuple<Type, int>>();

        public override void InitializeDefaults(ModelItem item, EditingContext context)
        {
            ViewItem viewItem = item.View;
            if (viewItem != null)
            {
                // HashSet.Add returns false for a pair it already holds, so initializing the same
                // instance again sends nothing.
                if (_loggedControls.Add(new Tuple<Type, int>(item.ItemType, viewItem.PlatformObject != null ? viewItem.PlatformObject.GetHashCode() : viewItem.GetHashCode())))
                    Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "Creating Control " + item.ItemType.Name));
            }
            else
            {
                if (_loggedControls.Add(new Tuple<Type, int>(item.ItemType, item.GetHashCode())))
                    Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "Creating Control " + item.ItemType.Name));
            }

            // Runs whether or not a report was sent, so the normal default initialization is never
            // skipped.
            base.InitializeDefaults(item, context);
        }
    }

    internal class TelemetryDesignModeValueProvider : DesignModeValueProvider
    {
        private static HashSet<string> _loggedControls = new HashSet<string>();

        internal static Type FrameworkElementType = null;

#pragma warning disable 414
        /// <summary>
        /// Set only by the static constructor. It is true when the FeatureAttribute assembly's
        /// version is 4.0 or when that version cannot be read.
        /// </summary>
        private static readonly bool IsVS2010 = false;
#pragma warning restore

        static TelemetryDesignModeValueProvider()
        {
            try
            {
                Version version = typeof(FeatureAttribute).Assembly.GetName().Version;
                IsVS2010 = version.Major == 4 && version.Minor == 0;
            }
            catch
            {
                IsVS2010 = true;
            }
        }

        public TelemetryDesignModeValueProvider()
            : base()
        {
            if (IsVS2010)
            {
                if (FrameworkElementType != null)
                {
                    // Registers Tag on the resolved FrameworkElement type. If Initialize never
                    // found that type, this branch registers no property.
                    base.Properties.Add(FrameworkElementType, "Tag");
                }
            }
            else
            {
                // Identifies FrameworkElement by its XAML namespace and name, so this branch needs
                // no runtime Type.
                TypeIdentifier typeIdentifier = new TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement");
                base.Properties.Add(typeIdentifier, "FlowDirection");
            }
        }

        public override object TranslatePropertyValue(ModelItem item, PropertyIdentifier identifier, object value)
        {
            string control = item.ItemType.Name;
            // Keyed by short type name only, so same-named types in different namespaces share one
            // report.
            if (_loggedControls.Add(control))
                Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "DesignModeValue " + control));
            // The value passes through to the base unchanged, so this override only adds the
            // report.
            return base.TranslatePropertyValue(item, identifier, value);
        }

        // Determines the FrameworkElement base type by walking the type hierarchy
        // instead of depending on Microsoft.Windows.Design metadata.
        internal static void Initialize(Type type)
        {
            // only get it the first time since all will be same
            if (FrameworkElementType == null)
            {
                // For a type C deriving from Control, which derives from FrameworkElement, the
                // loop tests C, then Control, then stores FrameworkElement and stops. A type with
                // no such ancestor ends after object, leaving the field null.
                do
                {
                    if (type.Name == "FrameworkElement")
                    {
                        FrameworkElementType = type;
                        break;
                    }
                    type = type.BaseType;
                } while (type != null && FrameworkElementType == null);
            }
        }
    }
}
