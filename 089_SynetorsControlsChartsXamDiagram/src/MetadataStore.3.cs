using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Windows.Design.Metadata;
using Synetors.Controls.Charts.Util;
using System.Diagnostics;
using Microsoft.Windows.Design.Features;
using Microsoft.Win32;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Net;
using System.Text;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;
using System.ComponentModel;
using System.Windows.Media.TextFormatting;
using System.Windows;
namespace Synetors.Controls.Charts.XamDiagramDesign
{
    internal partial class MetadataStore : IProvideAttributeTable
    {
		public MetadataStore()
        {
        }

		private static byte _toolBoxBrowsableBehaviur_AddedByDefault = 0;
		private static byte _toolBoxBrowsableBehavior_CanBeAdded = 1;
		private static byte _toolBoxBrowsableBehaviur_Disabled = 2;

		/// <summary>
		/// Looked up by name, and null when the design assembly exports no such type.
		/// </summary>
		internal static Type ToolboxBrowsableBehaviorType = typeof(ToolboxBrowsableAttribute).Assembly.GetExportedTypes().FirstOrDefault(type => type.Name == "ToolboxBrowsableBehavior");
    }

	internal class RequestData
	{
		/// <summary>
		/// Who is the reported assembly. What is a label such as "Creating Control" plus the type
		/// name.
		/// </summary>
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
		static private readonly object _object = new object();

		/// <summary>
		/// Evaluated once, on first use of Utility, from the host process's main module.
		/// ProductName falls back to FileDescription when empty.
		/// </summary>
		static FileVersionInfo currentProcessFileVersionInfo = Process.GetCurrentProcess().MainModule.FileVersionInfo;
		static string ProductName = string.IsNullOrEmpty(currentProcessFileVersionInfo.ProductName) ? currentProcessFileVersionInfo.FileDescription : currentProcessFileVersionInfo.ProductName;
		static string ProductVersion = currentProcessFileVersionInfo.ProductVersion;

		internal static void SendWebRequest(RequestData requestData)
		{
			// Queued so the designer thread never waits on registry, file or network work.
			ThreadPool.QueueUserWorkItem(ThreadSendWebRequest, requestData);
		}

		internal static void AddTelemetryAttributes(AttributeTableBuilder builder, Type type)
		{
			// Must run before the provider is constructed, because the constructor reads
			// FrameworkElementType.
			TelemetryDesignModeValueProvider.Initialize(type);

			builder.AddCustomAttributes(type,
				new FeatureAttribute(typeof(TelemetryDefaultInitializer)),
				new FeatureAttribute(typeof(TelemetryDesignModeValueProvider))
				);
		}

		internal static void Log(string textToLog)
		{
			// Serializes appends from concurrent workers in this process.
			lock (_object)
			{
				// Appends to a file in the user's temp folder, creating it if absent.
				using (StreamWriter f = File.AppendText(Path.GetTempPath() + @"IGTelemetryLog.txt"))
				{
					f.WriteLine(DateTime.Now + ": " + textToLog);
				}
			}
		}
		/// <summary>
		/// Runs on a thread-pool worker. Nothing is sent unless AnonymousFeedback reads true, and
		/// nothing is logged unless Logging does. A missing key or value leaves the defaults false
		/// and empty. Any exception, including a value Convert cannot read, ends the call and is
		/// only logged if Logging was already read as true.
		/// </summary>
		internal static void ThreadSendWebRequest(object stateInfo)
		{
			bool anonymousFeedback = false;
			bool logging = false;
			string idValue = string.Empty;
			try
			{
				RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Synetors\Feedback", false);
				if (key != null)
				{
					object value1 = key.GetValue("AnonymousFeedback");
					if (value1 != null)
					{
						anonymousFeedback = Convert.ToBoolean(value1);
					}
					object value2 = key.GetValue("Logging");
					if (value2 != null)
					{
						logging = Convert.ToBoolean(value2);
					}
					object value3 = key.GetValue("ID");
					if (value3 != null)
					{
						idValue = Convert.ToString(value3);
					}
				}

				if (logging)
				{
					Log("Start: " + ((RequestData)stateInfo).Who.FullName);
				}
				if (anonymousFeedback)
				{
					AssemblyName assemblyName = ((RequestData)stateInfo).Who.GetName();
					Version version = assemblyName.Version;
					RequestData requestData = (RequestData)stateInfo;

					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("http://telemetry.vendor.example/collect");
					httpWebRequest.ContentType = "application/json";
					httpWebRequest.Method = "PUT";
					httpWebRequest.KeepAlive = false;

					// Here is some JSON-serialized data I want to send
					ASCIIEncoding encoding = new ASCIIEncoding();
					const string product = "WPF";
					string shortName = "XamDiagram Component for WPF - Design Assembly";

					// Strips " for WPF - Design Assembly", leaving "XamDiagram".
					shortName = shortName.Replace(" for " + product + " - Design Assembly", string.Empty);
					// With the values above, Control is "XamDiagram". Who joins the assembly
					// display name, the host product name and its version with ", ". Values are
					// concatenated into the JSON text as they are.
					string postData = @"{""Product"":""" + product + @""",""Control"":""" + shortName
						+ @""", ""Version"":""" + version + @""", ""Who"":""" + requestData.Who + @", " + ProductName + @", " + ProductVersion + @""", ""What"":""" + requestData.What
						+ @""", ""GUID"":""" + idValue + @"""}";
					if (logging)
					{
						Log(postData);
					}
					// ASCII gives one byte per character, so ContentLength equals the string
					// length. It must be set before the request stream is opened.
					byte[] content = encoding.GetBytes(postData);
					httpWebRequest.ContentLength = content.Length;
					using (var stream = httpWebRequest.GetRequestStream())
					{
						stream.Write(content, 0, content.Length);
					}
					using (var response = httpWebRequest.GetResponse())
					{
					}
				}
				if (logging)
				{
					Log("End: " + ((RequestData)stateInfo).Who.FullName);
				}
			}
			catch (Exception ex)
			{
				if (logging)
				{
					Log(ex.ToString());
				}
			}
		}
	}

	/// <summary>
	///  Overrides the default behavior of initializing controls.
	/// </summary>
	internal class TelemetryDefaultInitializer : DefaultInitializer
	{
		/// <summary>
		///  Override to send message to analytics and log it in the file in development.
		/// </summary>
		/// <param name="item">
		///  First provides the item to customize.
		/// </param>
		/// <param name="context">
		///  The context to provide.
		/// </param>
		public override void InitializeDefaults(ModelItem item, EditingContext context)
		{
			// It will send message about control only once for asigned PlatformObject in VS2012.
			ViewItem view = item.View;
			var loggedControls = _loggedControls;
			var itemType = item.ItemType;
			var platformObject = (view == null ? item : view.PlatformObject ?? view);
			// The key is the item type plus the hash of the view's platform object, falling back
			// to the view and then to the model item. Each control instance reports creation once,
			// and a second instance of the same type reports again.
			if (loggedControls.Add(Tuple.Create(itemType, platformObject.GetHashCode())))
			{
				Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, ("Creating Control " + item.ItemType.Name)));
			}

			
			base.InitializeDefaults(item,
			 context);
		}
		/// <summary>
		/// Static, so entries persist while this assembly stays loaded and grow by one per reported
		/// instance.
		/// </summary>
		private static HashSet<Tuple<Type, int>> _loggedControls = new HashSet<Tuple<Type, int>>();
	}

	/// <summary>
	///  Provides the design time value when creating a control. It will also send messages to analytics.
	/// </summary>
	internal class TelemetryDesignModeValueProvider : DesignModeValueProvider
	{
		static HashSet<string> _loggedControls = new HashSet<string>();
		internal static Type FrameworkElementType = null;
		static readonly bool IsVS2010;
		static TelemetryDesignModeValueProvider()
		{
			try
			{
				var assemblyVersion = typeof(FeatureAttribute).Assembly.GetName().Version;
				// A feature assembly version of 4.0 sets IsVS2010. Any failure reading it is
				// treated as true.
				IsVS2010 = assemblyVersion.Major == 4 && assemblyVersion.Minor == 0;
			}
			catch
			{
				IsVS2010 = true;
			}
		}

		internal static void Initialize(Type type)
		{
			// Set at most once. The walk stops at the first base named FrameworkElement. If no
			// base has that name, it stays null and the IsVS2010 branch registers no property.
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

		/// <summary>
		///  Initializes a new instance of the <see cref="TelemetryDesignModeValueProvider"/> class.
		/// </summary>
		public TelemetryDesignModeValueProvider()
		{
			// The registered property decides which values reach TranslatePropertyValue. One
			// branch uses the runtime Type and the other a XAML-namespace TypeIdentifier.
			if (TelemetryDesignModeValueProvider.IsVS2010)
			{
				if (TelemetryDesignModeValueProvider.FrameworkElementType != null)
				{
					base.Properties.Add(TelemetryDesignModeValueProvider.FrameworkElementType, "Tag");
				}
			}
			else
			{
				base.Properties.Add(new TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement"), "FlowDirection");
			}
		}

		/// <summary>
		///  Overrides the default behavior of the value provider. Here it is used to inject the Telemetry code.
		/// </summary>
		/// <param name="item">
		///  First provides the item to customize.
		/// </param>
		/// <param name="identifier">
		///  The identifier of the property.
		/// </param>
		/// <param name="value">
		///  The value to be customized.
		/// </param>
		/// <returns>The value that will eventually be assigned to the property.</returns>
		public override object TranslatePropertyValue(ModelItem item, PropertyIdentifier identifier, object value)
		{
			string t = item.ItemType.Name;
			// Reports once per type name, across all instances. The value passes to the base
			// unchanged.
			if (_loggedControls.Add(t))
			{
				Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, ("DesignModeValue " + t)));
			}

			return base.TranslatePropertyValue(item, identifier, value);
		}
	}

	/// <summary>
	///  Attribute Analytics used for send which control was used
	/// </summary>
	internal class CategoryAttributeAnalytics : CategoryAttribute
	{
		private readonly Assembly _assembly;
		private readonly string _control;
		private static Dictionary<string, object> sentItems = new Dictionary<string, object>();
		/// <summary>
		/// constructor for CategoryAttributeAnalytics
		/// </summary>
		public CategoryAttributeAnalytics(string description, Assembly assembly, string control)
			: base(description)
		{
			_assembly = assembly;
			_control = control;
		}
		/// <summary>
		///  Send data to analytics
		/// </summary>
		protected override string GetLocalizedString(string value)
		{
			string cat = base.GetLocalizedString(value);
			// Reports only the first time a category for this control name is localized.
			// Categories that share a control name share one entry.
			if (!sentItems.ContainsKey(_control))
			{
				sentItems.Add(_control, null);
				Utility.SendWebRequest(new RequestData(_assembly, ("Properties " + _control)));
			}

			return cat;
		}
	}

	/// <summary>
	///  Helper class to simplify tasks related to the design time environment.
	/// </summary>
	internal static class DesignMetadataHelper
	{
		/// <summary>
		/// Every string type name in this helper resolves against this assembly only.
		/// </summary>
		internal static Assembly MainAssembly = typeof(DiagramCommands).Assembly;
		/// <summary>
		///  Adds attributes to be associated with the type.
		/// </summary>
		/// <param name="builder">
		///  The attribute table builder.
		/// </param>
		/// <param name="type">
		///  Provides the type to customize.
		/// </param>
		/// <param name="attributes">
		///  The attributes to be associated with the type.
		/// </param>
		internal static void AddCustomAttributes(this AttributeTableBuilder builder, string type, params Attribute[] attributes)
		{
			
			// Assembly.GetType returns null when the name, which must be namespace-qualified, is
			// not found there.
			builder.AddCustomAttributes(
				MainAssembly.GetType(type),
				attributes);
		}

		/// <summary>
		///  Adds attributes to be associated with the type's member.
		/// </summary>
		/// <param name="builder">
		///  The attribute table builder.
		/// </param>
		/// <param name="type">
		///  Provides the type to customize.
		/// </param>
		/// <param name="memberName">
		///  The name of the member to get the attributes associated with it.
		/// </param>
		/// <param name="attributes">
		///  The attributes to be associated with the type.
		/// </param>
		internal static void AddCustomAttributes(this AttributeTableBuilder builder, string type, string memberName, params Attribute[] attributes)
		{
			
			builder.AddCustomAttributes(
				MainAssembly.GetType(type),
				memberName,
				attributes);
		}

		/// <summary>
		///  Adds a callback that will be evaluated to determine the attributes to be associated with the specified type.
		/// </summary>
		/// <param name="builder">
		///  The attribute table builder.
		/// </param>
		/// <param name="type">
		///  Provides the type to customize.
		/// </param>
		/// <param name="callback">
		///  The callback to be associated with the type.
		/// </param>
		internal static void AddCallback(this AttributeTableBuilder builder, string type, AttributeCallback callback)
		{
			
			builder.AddCallback(
				MainAssembly.GetType(type),
				callback);
		}

		internal static CategoryAttribute CreateCategory(string res, string controlType)
		{
			var t = MainAssembly.GetType(controlType);
			// controlType must name a type in MainAssembly. Otherwise t is null and t.Assembly
			// throws.
			return new CategoryAttributeAnalytics(res, t.Assembly, t.Name);
		}
	}
}
