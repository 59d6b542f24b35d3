/*
 * Sends anonymous usage events from design-time code. Callers pass a RequestData to
 * SendWebRequest, which queues ThreadSendWebRequest on the thread pool so the caller does not wait
 * on the network. The worker reads opt-in and logging flags and an ID from a per-user registry
 * key, then builds a JSON message from the request and the host process's product name and
 * version, and sends it with PUT. AddTelemetryAttributes attaches the telemetry initializer and
 * value provider to a type. Log appends timestamped lines to a temp-folder file under a shared
 * lock.
 */
using System;
using System.Net;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using Microsoft.Windows.Design.Metadata;
using System.ComponentModel;
using System.Windows;

namespace Synetors.Documents.RichTextDocumentDesign
{
	/// <summary>
	/// Miscellaneous methods. Most of these are for anonymous usage telemetry.
	/// </summary>
	internal static class Utility
	{
		#region Fields.

		/// <summary>
		/// Locker object for file logging.
		/// </summary>
		private static readonly object _object = new object();

		private static FileVersionInfo currentProcessFileVersionInfo = Process.GetCurrentProcess().MainModule.FileVersionInfo;

		/// <summary>
		/// Falls back to the file description when the host's product name is null or empty; both
		/// values are read once, when the class is first used.
		/// </summary>
		private static string ProductName = string.IsNullOrEmpty(currentProcessFileVersionInfo.ProductName) ? currentProcessFileVersionInfo.FileDescription : currentProcessFileVersionInfo.ProductName;
		private static string ProductVersion = currentProcessFileVersionInfo.ProductVersion;

		#endregion Fields.

		#region Methods.

		/// <summary>
		/// Called from the design-time assemblies. It calls ThreadSendWebRequest() via a background thread.
		/// </summary>
		/// <param name="requestData"></param>
		internal static void SendWebRequest(RequestData requestData)
		{
			ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadSendWebRequest), requestData);
		}

		internal static void AddTelemetryAttributes(AttributeTableBuilder builder, Type type)
		{
			// Records FrameworkElement from this type's base chain so the value provider
			// constructor can register Tag in the branch that uses FrameworkElementType.
			TelemetryDesignModeValueProvider.Initialize(type);
			builder.AddCustomAttributes(type,
				new Microsoft.Windows.Design.Features.FeatureAttribute(typeof(TelemetryDefaultInitializer)),
				new Microsoft.Windows.Design.Features.FeatureAttribute(typeof(TelemetryDesignModeValueProvider)));
		}

		internal static void Log(string textToLog)
		{
			// Serializes appends, because log calls come from concurrent thread-pool workers.
			lock (_object)
			{
				using (StreamWriter w = File.AppendText(System.IO.Path.GetTempPath() + "IGTelemetryLog.txt"))
				{
					w.WriteLine(DateTime.Now.ToString() + ": " + textToLog);
				}
			}
		}


		/// <summary>
		/// Called from SendWebRequest() via a background thread. It makes a web request to the telemetry server which stores the request.
		/// </summary>
		/// <param name="stateInfo"></param>
		internal static void ThreadSendWebRequest(object stateInfo)
		{
			// With these defaults nothing is sent or logged unless the registry key exists and
			// turns the flags on.
			bool anonymousFeedback = false;
			bool logging = false;
			string userIDForActivationData = string.Empty;

			try
			{
				RegistryKey hc = Registry.CurrentUser.OpenSubKey("Software\\Infragistics\\Feedback");
				if (hc != null)
				{
					object anonymousFeedbackValue = hc.GetValue("AnonymousFeedback");
					if (anonymousFeedbackValue != null)
					{
						anonymousFeedback = Convert.ToBoolean(anonymousFeedbackValue);
					}

					object loggingValue = hc.GetValue("Logging");
					if (loggingValue != null)
					{
						logging = Convert.ToBoolean(loggingValue);
					}

					object useridForActivationValue = hc.GetValue("ID");
					if (useridForActivationValue != null)
					{
						userIDForActivationData = Convert.ToString(useridForActivationValue);
					}
				}

				if (logging)
				{
					Log("Start: " + ((RequestData)stateInfo).Who.FullName);
				}

				if (anonymousFeedback)
				{
					Version v = ((RequestData)stateInfo).Who.GetName().Version;
					RequestData requestData = (RequestData)stateInfo;

					HttpWebRequest req = (HttpWebRequest)WebRequest.Create("http://telemetry.vendor.example/collect");
					req.ContentType = "application/json";
					req.Method = "PUT";
					req.KeepAlive = false;

					ASCIIEncoding encoding = new ASCIIEncoding();

					string product = "WPF";
                    // The Replace strips the suffix, leaving "RichTextDocument Component" as the
                    // control name.
                    string control = "RichTextDocument Component for WPF - Design Assembly".Replace(" for WPF - Design Assembly", string.Empty);
                    // Who joins the assembly's display name with the host product name and
                    // version, separated by commas.
                    string message = "{\"Product\":\"" + product + "\",\"Control\":\"" + control + "\", \"Version\":\"" + v.ToString() + "\", \"Who\":\"" +
						requestData.Who + ", " + ProductName + ", " + ProductVersion + "\", \"What\":\"" + requestData.What + "\", \"GUID\":\"" + userIDForActivationData + "\"}";
					if (logging)
					{
						Log(message);
					}

					// ASCII encoding gives one byte per character, so ContentLength equals the
					// message length.
					byte[] bytes = encoding.GetBytes(message);
					req.ContentLength = bytes.Length;

					using (Stream s = req.GetRequestStream())
					{
						s.Write(bytes, 0, bytes.Length);
					}
					// Getting and disposing the response completes the request; its body is
					// ignored.
					using (WebResponse response = req.GetResponse())
					{
					}
				}

				if (logging)
				{
					Log("End: " + ((RequestData)stateInfo).Who.FullName);
				}
			}
			catch (Exception e)
			{
				// Every failure is swallowed, and it is logged only if the logging flag had
				// already been read as true.
				if (logging)
				{
					Log(e.ToString());
				}
			}

		}


		#endregion Methods.

	}
}
