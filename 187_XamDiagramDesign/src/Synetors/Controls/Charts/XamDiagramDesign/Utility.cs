/*
 * Wires design-time features onto control types and reports usage when the user has opted in.
 * AddTelemetryAttributes records the FrameworkElement base type and attaches two features to a
 * control type. The designer then calls the initializer when a control instance is created and the
 * value provider when a property value is translated; CategoryAttributeAnalytics reports when its
 * category text is localized. Each keeps a static set so a given key is reported once, and hands a
 * RequestData to SendWebRequest, which queues ThreadSendWebRequest on the thread pool. That worker
 * reads per-user registry settings, sends a JSON PUT only when AnonymousFeedback is true, and can
 * append progress and errors to a log file in the temp folder.
 */
namespace Synetors.Controls.Charts.XamDiagramDesign
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Reflection;

    using System.Net;
    using System.Threading;
    using System.Runtime.CompilerServices;
    using System.IO;
    using Microsoft.Win32;
    using Microsoft.Windows.Design.Metadata;
    using Microsoft.Windows.Design.Features;

    #region RequestData

    /// <summary>
    /// Carries the assembly whose name and version go into a request, plus a short text naming the
    /// event (What); both are set once in the constructor.
    /// </summary>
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

    #endregion // RequestData

    internal static class Utility
    {
        #region Fields

        /// <summary>
        /// Lock object that serializes appends to the shared log file across thread-pool work
        /// items.
        /// </summary>
        private static readonly object _object = new object();
        /// <summary>
        /// Version details of the hosting process's main module, read once when the class is first
        /// used. ProductName falls back to FileDescription when the product name is null or empty,
        /// and both values go into the Who field of each request.
        /// </summary>
        private static System.Diagnostics.FileVersionInfo currentProcessFileVersionInfo = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo;
        private static string ProductName = string.IsNullOrEmpty(currentProcessFileVersionInfo.ProductName) ? currentProcessFileVersionInfo.FileDescription : currentProcessFileVersionInfo.ProductName;
        private static string ProductVersion = currentProcessFileVersionInfo.ProductVersion;

        #endregion // Fields

        /// <summary>
        /// Returns at once: the registry read, logging and network call all run later on a
        /// thread-pool thread, so the designer does not wait on them.
        /// </summary>
        internal static void SendWebRequest(RequestData requestData)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(ThreadSendWebRequest, requestData);
        }
        
        /// <summary>
        /// Initialize must run first so FrameworkElementType is set before the designer constructs
        /// a TelemetryDesignModeValueProvider, whose constructor reads it.
        /// </summary>
        internal static void AddTelemetryAttributes(AttributeTableBuilder builder, Type type)
        {
            TelemetryDesignModeValueProvider.Initialize(type);

            builder.AddCustomAttributes(type, new FeatureAttribute(typeof(TelemetryDefaultInitializer)),
                new FeatureAttribute(typeof(TelemetryDesignModeValueProvider)));
        }

        internal static void Log(string textToLog)
        {
            lock (_object)
            {
                // File.AppendText creates the file when it is missing; the path joins the temp
                // folder with a fixed file name, so every caller writes to one log.
                using (StreamWriter w = File.AppendText(Path.GetTempPath() + "IGTelemetryLog.txt"))
                {
                    w.WriteLine(System.DateTime.Now.ToString() + ": " + textToLog);
                }
            }
        }

        /// <summary>
        /// Does nothing beyond optional logging unless HKCU\Software\Synetors\Feedback has
        /// AnonymousFeedback set to true. Every exception is caught so a failed send cannot crash
        /// the designer; it is logged only when Logging is enabled.
        /// </summary>
        internal static void ThreadSendWebRequest(Object stateInfo)
        {
            // These defaults hold when the registry key or a value is absent: no request is sent
            // and nothing is logged.
            bool sendFeedbackRequest = false;
            bool loggingEnabled = false;
            string ParticipantID = string.Empty;

            try
            {
                // The key is opened read-only, and a null result leaves the defaults in place.
                // Convert.ToBoolean accepts a string such as "True" or a numeric DWORD, where
                // nonzero means true; a value it cannot convert throws and lands in the catch
                // below.
                RegistryKey feedbackOptions = Registry.CurrentUser.OpenSubKey(@"Software\Synetors\Feedback", false);
                if (feedbackOptions != null)
                {
                    object val = feedbackOptions.GetValue("AnonymousFeedback");
                    if (val != null)
                        sendFeedbackRequest = Convert.ToBoolean(val);

                    object logging = feedbackOptions.GetValue("Logging");
                    if (logging != null)
                        loggingEnabled = Convert.ToBoolean(logging);

                    object ID = feedbackOptions.GetValue("ID");
                    if (ID != null)
                        ParticipantID = Convert.ToString(ID);

                }

                if (loggingEnabled == true)
                {
                    Log("Start: " + ((RequestData)stateInfo).Who.FullName);
                }

                if (sendFeedbackRequest)
                {
                    Assembly who = ((RequestData)stateInfo).Who;

                    AssemblyName name = who.GetName();
                    Version version = name.Version;

                    RequestData rData = (RequestData)stateInfo;

                    // KeepAlive is off, so the connection closes after this single request.
                    var http = (HttpWebRequest)WebRequest.Create("http://telemetry-collector.example/collect");
                    http.ContentType = "application/json";
                    http.Method = "PUT";
                    http.KeepAlive = false;
                    ASCIIEncoding ascii = new ASCIIEncoding();

                    string product = "WPF";
                    // Example: "XamDiagram Component for WPF - Design Assembly" with the suffix
                    // removed gives "XamDiagram Component" as the Control field.
                    string control = AssemblyRef.AssemblyDescriptionBase.Replace(" for WPF - Design Assembly", string.Empty);

                    // The JSON is built by concatenation. Who joins the assembly's full name with
                    // the host's product name and version, giving "<assembly full name>,
                    // <product>, <version>".
                    string serverRequest = "{\"Product\":\"" + product +
                                            "\",\"Control\":\"" + control +
                                            "\", \"Version\":\"" + version.ToString() +
                                            "\", \"Who\":\"" + rData.Who + ", " + ProductName + ", " + ProductVersion +
                                            "\", \"What\":\"" + rData.What +
                                            "\", \"GUID\":\"" + ParticipantID + "\"}";

                    if (loggingEnabled == true)
                    {
                        Log(serverRequest);
                    }
                    
                    // ContentLength must be set before GetRequestStream and must equal the number
                    // of bytes written; ASCII encoding yields one byte per character.
                    byte[] branchBytes = ascii.GetBytes(serverRequest);
                    http.ContentLength = branchBytes.Length;

                    using (Stream requestStream = http.GetRequestStream())
                    {
                        requestStream.Write(branchBytes, 0, branchBytes.Length);
                    }
                    // GetResponse completes the exchange and the response is disposed unread. An
                    // HTTP error status throws a WebException, which the catch below handles.
                    using (WebResponse webResponse = http.GetResponse())
                    {
                    }
                }
                if (loggingEnabled == true)
                {
                    Log("End: " + ((RequestData)stateInfo).Who.FullName);
                }
            }
            catch (Exception ex)
            {
                // If the failure happens before the Logging value is read, the flag is still false
                // and nothing is written.
                if (loggingEnabled == true)
                {
                    Log(ex.ToString());
                }
            }
        }
    }

    #region TelemetryDefaultInitializer
    /// <summary>
    /// Runs when the designer creates an instance of a control that carries this feature. It queues
    /// one request per distinct pair of control type and instance hash, then lets the base class
    /// apply its defaults.
    /// </summary>
    internal class TelemetryDefaultInitializer : Microsoft.Windows.Design.Model.DefaultInitializer
    {
        #region Fields
        private static System.Collections.Generic.HashSet<Tuple<Type, int>> _loggedControls = new System.Collections.Generic.HashSet<Tuple<Type, int>>();
        #endregion // Fields

        #region public methods

        public override void InitializeDefaults(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.EditingContext context)
        {
            var view = item.View;
            // The key pairs the item type with a hash. That hash comes from the view's platform
            // object, or from the view itself when that object is null, or from the model item
            // when there is no view. HashSet.Add returns true only for a new key, so a request is
            // queued only the first time a key is seen.
            var present = _loggedControls.Add(System.Tuple.Create(item.ItemType, (view == null ? item : (object)view.PlatformObject ?? view).GetHashCode()));

            if (present)
            {
                Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "Creating Control " + item.ItemType.Name));
            }

            base.InitializeDefaults(item, context);
        }

        #endregion // public methods
    }
    #endregion // TelemetryDefaultInitializer

    #region TelemetryDesignModeValueProvider

    /// <summary>
    /// Registers one FrameworkElement property, so the designer routes that property's values
    /// through TranslatePropertyValue. That method reports once per control type name and returns
    /// whatever the base class gives.
    /// </summary>
    internal class TelemetryDesignModeValueProvider : Microsoft.Windows.Design.Model.DesignModeValueProvider
    {
        #region Fields

        internal static Type FrameworkElementType;
        private static readonly bool IsVS2010;
        private static System.Collections.Generic.HashSet<string> _loggedControls = new System.Collections.Generic.HashSet<string>();

        #endregion // Fields

        #region constructor

        /// <summary>
        /// IsVS2010 is set when the assembly that defines FeatureAttribute has Major 4 and Minor 0.
        /// Any failure to read that version also sets it.
        /// </summary>
        static TelemetryDesignModeValueProvider()
        {
            try
            {
                Version devenvAssembly = typeof(FeatureAttribute).Assembly.GetName().Version;
                IsVS2010 = (devenvAssembly.Major == 4) && (devenvAssembly.Minor == 0);
            }
            catch
            {
                IsVS2010 = true;
            }
        }

        public TelemetryDesignModeValueProvider()
        {
            // With IsVS2010 the property is the Tag of the Type found by Initialize, and nothing
            // is registered if Initialize has not found one. Otherwise FrameworkElement is named
            // by its XAML namespace and type name, and FlowDirection is registered.
            if (IsVS2010)
            {
                if (FrameworkElementType != null)
                    this.Properties.Add(FrameworkElementType, "Tag");
            }
            else
            {
                var type = new TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement");
                this.Properties.Add(type, "FlowDirection");
            }
        }
        #endregion // constructor

        #region public methods
        public override object TranslatePropertyValue(Microsoft.Windows.Design.Model.ModelItem item, PropertyIdentifier identifier, object value)
        {
            var tag = item.ItemType.Name;

            // The key is the type name only, so two types with the same Name in different
            // namespaces share one report.
            if (_loggedControls.Add(tag))
            {
                Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "DesignModeValue " + tag));
            }

            return base.TranslatePropertyValue(item, identifier, value);
        }
        #endregion // public methods

        #region Internal static methods
        /// <summary>
        /// Walks the base-type chain from type until a class named FrameworkElement is found or the
        /// chain ends. Example: for a control deriving from Control, it checks the control, then
        /// Control, then stops at FrameworkElement. After one success, later calls return at once;
        /// if no match is found, the field stays null and the next call walks again.
        /// </summary>
        internal static void Initialize(Type type)
        {
            if (FrameworkElementType == null)
            {
                do
                {
                    if (type.Name == "FrameworkElement")
                        FrameworkElementType = type;

                    type = type.BaseType;
                } while (type != null && FrameworkElementType == null);
            }
        }
        #endregion // Internal static methods
    }
    #endregion // TelemetryDesignModeValueProvider

    #region CategoryAttributeAnalytics

    /// <summary>
    /// Category attribute that queues a "Properties" request the first time any instance with a
    /// given control name localizes its category text. It always returns the base localized string.
    /// </summary>
    internal class CategoryAttributeAnalytics : System.ComponentModel.CategoryAttribute
    {
        #region Fields

        private readonly Assembly _assembly;
        private readonly string _control;
        private static Dictionary<string, object> sentItems = new Dictionary<string, object>();

        #endregion // Fields

        #region constructor

        public CategoryAttributeAnalytics(string description, Assembly assembly, string control)
            : base(description)
        {
            _assembly = assembly;
            _control = control;
        }

        #endregion // constructor

        #region Overrides

        protected override string GetLocalizedString(string value)
        {
            string str = base.GetLocalizedString(value);

            // sentItems is static and shared by every instance. It is keyed by control name with
            // null values, so it works as a set.
            if (!sentItems.ContainsKey(_control))
            {
                sentItems.Add(_control, null);
                Utility.SendWebRequest(new RequestData(_assembly, "Properties " + _control));
            }

            return str;
        }
        #endregion // Overrides
    }

    #endregion // CategoryAttributeAnalytics
}
