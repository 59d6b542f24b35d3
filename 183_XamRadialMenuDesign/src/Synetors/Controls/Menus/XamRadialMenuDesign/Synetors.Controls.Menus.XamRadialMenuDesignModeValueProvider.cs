/*
 * Supplies design-time behaviour for a WPF radial menu control and its item types. When the menu
 * or anything inside it is selected, the adorner provider walks the model tree. It records the
 * menu's forced-open state and the item to show expanded in the value provider's per-thread weak
 * table, and the value provider then substitutes those values for IsOpen and CurrentOpenMenuItem.
 * Default initializers seed sizes, headers and other starting values, and a context menu adds new
 * items to the selected control's Items. Telemetry helpers note control creation, property
 * translation and category lookups, and queue a report for the first occurrence of each; a report
 * is sent only when enabled in the user's registry, on a thread-pool thread.
 */
using System.Diagnostics;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace Synetors.Controls.Menus.XamRadialMenuDesign
{
	/// <summary>
	/// Used for the default initializer included in the
	/// design mode metadata.
	/// </summary>
	internal class XamRadialMenuDefaultInitializer : Microsoft.Windows.Design.Model.DefaultInitializer
	{
		#region Overrides

		/// <summary>
		/// Initializes the object
		/// </summary>
		/// <param name="item">The ModelItem to initialize</param>
		/// <param name="context">The EditingContext</param>
		public override void InitializeDefaults(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.EditingContext context)
		{
			// Sets a square 265 by 265 starting size before the base initializer runs.
			item.Properties["Width"].SetValue(265.0);
			item.Properties["Height"].SetValue(265.0);

			base.InitializeDefaults(item, context);
		}
		#endregion //Overrides
	}

	/// <summary>
	/// Selection policy that maps the current selection to the menus enclosing it, so the adorner
	/// provider marked with this policy is activated for each of those menus.
	/// </summary>
	internal class XamRadialMenuSelectedPolicy : Microsoft.Windows.Design.Policies.SelectionPolicy
	{
		#region Overrides
		/// <summary>
		/// Walks from the primary selection up through each Parent, the selection itself included,
		/// and keeps every item of the type that declares IsOpen. For example, an item inside one
		/// menu yields just that menu, while a menu nested in another yields both, innermost first.
		/// With no primary selection the list is empty.
		/// </summary>
		protected override System.Collections.Generic.IEnumerable<Microsoft.Windows.Design.Model.ModelItem> GetPolicyItems(Microsoft.Windows.Design.Interaction.Selection selection)
		{
			Microsoft.Windows.Design.Model.ModelItem modelItem = selection.PrimarySelection;

			List<Microsoft.Windows.Design.Model.ModelItem> items = new List<Microsoft.Windows.Design.Model.ModelItem>();

			if (modelItem != null)
			{
				for (Microsoft.Windows.Design.Model.ModelItem parent = modelItem; parent != null; parent = parent.Parent)
				{
					if (parent.IsItemOfType(XamRadialMenuDesignModeValueProvider.IsOpenProperty.DeclaringType))
					{
						items.Add(parent);
					}
				}
			}

			return items;
		}
		#endregion //Overrides
	}

	/// <summary>
	/// Activated for each menu chosen by XamRadialMenuSelectedPolicy; it follows selection changes
	/// for that menu and drives the forced-open state kept by XamRadialMenuDesignModeValueProvider.
	/// </summary>
	[Microsoft.Windows.Design.Policies.UsesItemPolicyAttribute(typeof(XamRadialMenuSelectedPolicy))]
	internal class XamRadialMenuAdornerProvider : Microsoft.Windows.Design.Interaction.AdornerProvider
	{
		/// <summary>
		/// The menu this provider was activated for; set in Activate and read by the selection
		/// handler and by Deactivate.
		/// </summary>
		private Microsoft.Windows.Design.Model.ModelItem _item;

		#region AdornerProvider Overrides
		protected override void Activate(Microsoft.Windows.Design.Model.ModelItem item)
		{
			_item = item;
			Microsoft.Windows.Design.ContextItemManager contextItemManager = _item.Context.Items;

			// Subscribes first and then applies the current selection directly, so the menu's open
			// state matches the selection as soon as the provider activates.
			contextItemManager.Subscribe<Microsoft.Windows.Design.Interaction.Selection>(this.OnSelectionChanged);
			Microsoft.Windows.Design.Interaction.Selection selection = contextItemManager.GetValue<Microsoft.Windows.Design.Interaction.Selection>();
			OnSelectionChanged(selection);
			base.Activate(item);
		}

		public override bool IsToolSupported(Microsoft.Windows.Design.Interaction.Tool tool)
		{
			// Returns true only for the selection and creation tools.
			return (tool is Microsoft.Windows.Design.Interaction.SelectionTool || tool is Microsoft.Windows.Design.Interaction.CreationTool);
		}

		protected override void Deactivate()
		{
			// Removes the handler added in Activate, so a deactivated provider stops changing this
			// menu's design state.
			_item.Context.Items.Unsubscribe<Microsoft.Windows.Design.Interaction.Selection>(this.OnSelectionChanged);
			base.Deactivate();
		}
		#endregion //AdornerProvider Overrides

		#region Private Methods
		/// <summary>
		/// Decides whether the menu is forced open and which item is shown expanded. It takes the
		/// first selected object that is the menu or lies beneath it, and closes the menu when
		/// there is none. Selecting the menu itself or a direct child opens the menu with no
		/// expanded item. For deeper items it climbs to the parent, keeps climbing while that
		/// parent is a RadialMenuItem whose ChildItemPlacement is not AsChildren, and passes the
		/// ancestor it stops at as the open item.
		/// </summary>
		private void OnSelectionChanged(Microsoft.Windows.Design.Interaction.Selection selection)
		{
			Microsoft.Windows.Design.Model.ModelItem itemToTest = null;
			foreach (Microsoft.Windows.Design.Model.ModelItem item in selection.SelectedObjects)
			{
				// IsDescendant takes the menu first and the selected object second; the break
				// means only the first match decides the result.
				if (object.Equals(item, _item) || Synetors.DesignTimeHelper.IsDescendant(_item, item))
				{
					itemToTest = item;
					break;
				}  
			}

			// No selected object is the menu or inside it, so the forced-open state is cleared.
			if (itemToTest == null)
				XamRadialMenuDesignModeValueProvider.SetForceIsOpen(_item, false, null);
			else
			{
				// The menu itself or one of its direct children needs the menu open but no
				// expanded item.
				if (object.Equals(_item, itemToTest) || itemToTest.Parent == _item)
					itemToTest = null;
				else
				{
					// Example: menu M holds item A, which holds B, which holds C. Selecting C
					// starts at B. If B is a RadialMenuItem whose placement is not AsChildren, the
					// climb moves to A, and it stops there if A's placement is AsChildren, giving
					// A as the open item. The type test is exact, so a subclass of RadialMenuItem
					// also ends the climb.
					do
					{
						itemToTest = itemToTest.Parent;
					} while (itemToTest != null
						&& itemToTest.ItemType == typeof(RadialMenuItem)
						&& itemToTest.Properties[XamRadialMenuDesignModeValueProvider.ChildItemPlacementProperty].ComputedValue.ToString() != "AsChildren");
				}

				// Stores the open flag and the chosen item; SetForceIsOpen then invalidates both
				// translated properties.
				XamRadialMenuDesignModeValueProvider.SetForceIsOpen(_item, true, itemToTest);
			}
		}
		#endregion //Private Methods

	}

	/// <summary>
	/// Overrides IsOpen and CurrentOpenMenuItem during design, so the designer can show the menu
	/// open with a chosen item expanded while the values set on the model stay as they are.
	/// </summary>
	internal class XamRadialMenuDesignModeValueProvider : Microsoft.Windows.Design.Model.DesignModeValueProvider
	{
		#region Constructor

		/// <summary>
		/// Maps each menu's model item to its forced design state. The table is created lazily by
		/// SetForceIsOpen and is separate on each thread, so state set on one thread is not seen by
		/// TranslatePropertyValue on another.
		/// </summary>
		[ThreadStatic]
		private static Synetors.Collections.WeakDictionary<Microsoft.Windows.Design.Model.ModelItem, DesignProperties> _designProperties;

		/// <summary>
		/// Identifier for IsOpen; its DeclaringType is also what the selection policy uses to
		/// recognise menus.
		/// </summary>
		internal static readonly Microsoft.Windows.Design.Metadata.PropertyIdentifier
			IsOpenProperty = new Microsoft.Windows.Design.Metadata.PropertyIdentifier(typeof(XamRadialMenu), "IsOpen");

		/// <summary>
		/// Read by the adorner provider to decide how far to climb; it is not registered for
		/// translation here.
		/// </summary>
		internal static readonly Microsoft.Windows.Design.Metadata.PropertyIdentifier
			ChildItemPlacementProperty = new Microsoft.Windows.Design.Metadata.PropertyIdentifier(typeof(RadialMenuItem), "ChildItemPlacement");

		internal static readonly Microsoft.Windows.Design.Metadata.PropertyIdentifier
			CurrentOpenMenuItemProperty = new Microsoft.Windows.Design.Metadata.PropertyIdentifier(typeof(XamRadialMenu), "CurrentOpenMenuItem");

		/// <summary>
		/// Initializes a new instance of the <see cref="XamRadialMenuDesignModeValueProvider"/> class.
		/// </summary>
		internal XamRadialMenuDesignModeValueProvider()
		{
			// Only these two properties are routed through TranslatePropertyValue.
			this.Properties.Add(IsOpenProperty);
			this.Properties.Add(CurrentOpenMenuItemProperty);
		}

		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Translates the value of a property.
		/// </summary>
		/// <param name="item">The <see cref="Microsoft.Windows.Design.Model.ModelItem"/></param>
		/// <param name="identifier">The <see cref="Microsoft.Windows.Design.Metadata.PropertyIdentifier"/></param>
		/// <param name="value">The property value</param>
		/// <returns>The value that should be displayed for designer run-time.</returns>
		public override object TranslatePropertyValue(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.Metadata.PropertyIdentifier identifier, object value)
		{
			// Looks up the item's stored design state. For IsOpen it returns true when ForceOpen
			// is set and otherwise falls through to the base value, so a false flag never forces a
			// menu closed. For CurrentOpenMenuItem it returns the live object behind the stored
			// child item, or null when none is stored, replacing the real value entirely. Items
			// with no entry, and every other property, get the base translation.
			DesignProperties props = null;
			if (_designProperties != null)
			{
				_designProperties.TryGetValue(item, out props);

				if (props != null)
				{
					if (identifier == IsOpenProperty)
					{
						if (props.ForceOpen)
							return true;
					}
					else if (identifier == CurrentOpenMenuItemProperty)
					{
						Microsoft.Windows.Design.Model.ModelItem childItem = props.ChildItem;
						if (childItem == null)
							return null;

						// Returns the running instance behind the model item rather than the model
						// item itself.
						return childItem.GetCurrentValue();
					}
				}
			}

			return base.TranslatePropertyValue(item, identifier, value);
		}
		#endregion //Base class overrides

		#region Internal Methods
		/// <summary>
		/// Creates the table and the item's entry on first use, and overwrites both fields on every
		/// call. It then asks the value translation service to re-query the two properties so the
		/// designer picks up the change. Without that service the new state is stored but nothing
		/// is invalidated.
		/// </summary>
		internal static void SetForceIsOpen(Microsoft.Windows.Design.Model.ModelItem item, bool value, Microsoft.Windows.Design.Model.ModelItem currentOpenItem)
		{
			if (_designProperties == null)
				_designProperties = new Synetors.Collections.WeakDictionary<Microsoft.Windows.Design.Model.ModelItem, DesignProperties>(true, false);

			DesignProperties props;
			if (!_designProperties.TryGetValue(item, out props))
				_designProperties[item] = props = new DesignProperties();

			props.ForceOpen = value;
			props.ChildItem = currentOpenItem;

			Microsoft.Windows.Design.Services.ValueTranslationService service = item.Context.Services.GetService<Microsoft.Windows.Design.Services.ValueTranslationService>();
			if (null != service)
			{
				service.InvalidateProperty(item, IsOpenProperty);
				service.InvalidateProperty(item, CurrentOpenMenuItemProperty);
			}
		}
		#endregion //Internal Methods

		#region DesignProperties class
		/// <summary>
		/// Mutable design state for one menu; the expanded item is held through a weak reference,
		/// so this record does not by itself keep that item alive.
		/// </summary>
		private class DesignProperties
		{
			private System.WeakReference _openItem;
			#region ChildItem

			public Microsoft.Windows.Design.Model.ModelItem ChildItem
			{
				get
				{
					return (Synetors.CoreUtilities.GetWeakReferenceTargetSafe(_openItem) as Microsoft.Windows.Design.Model.ModelItem);
				}
				set
				{
					// Null stores no reference at all rather than a weak reference to null.
					_openItem = value == null ? null : new System.WeakReference(value);
				}
			}
			#endregion //ChildItem

			/// <summary>
			/// True makes TranslatePropertyValue report IsOpen as true; false leaves the real
			/// value.
			/// </summary>
			public bool ForceOpen;
		}
		#endregion //DesignProperties class
	}

	/// <summary>
	/// Gives radial menu item types a minimum design size: MinWidth and MinHeight are translated to
	/// 40 whenever the item does not set them itself. The subclasses below bind T to the numeric
	/// gauge and the color well.
	/// </summary>
	internal class EmptyRadialMenuItemDesignModeValueProvider<T> : Microsoft.Windows.Design.Model.DesignModeValueProvider where T : RadialMenuItemBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="EmptyRadialMenuItemDesignModeValueProvider&lt;T&gt;"/> class.
		/// </summary>
		internal EmptyRadialMenuItemDesignModeValueProvider()
		{
			// Identifies FrameworkElement by its XAML namespace and name rather than by CLR type.
			Microsoft.Windows.Design.Metadata.TypeIdentifier t = new Microsoft.Windows.Design.Metadata.TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement");

			this.Properties.Add(t, "MinWidth");
			this.Properties.Add(t, "MinHeight");
		}
		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// Translates the value of a property.
		/// </summary>
		/// <param name="item">The <see cref="Microsoft.Windows.Design.Model.ModelItem"/></param>
		/// <param name="identifier">The <see cref="Microsoft.Windows.Design.Metadata.PropertyIdentifier"/></param>
		/// <param name="value">The property value</param>
		/// <returns>The value that should be displayed for designer run-time.</returns>
		public override object TranslatePropertyValue(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.Metadata.PropertyIdentifier identifier, object value)
		{
			// Example: an item with no MinWidth set shows with MinWidth 40, while one that sets
			// MinWidth to 10 gets the base translation of its own value.
			if (identifier.Name == "MinWidth" || identifier.Name == "MinHeight")
				if (!item.Properties[identifier].IsSet)
					return 40.0d;

			return base.TranslatePropertyValue(item, identifier, value);
		}
		#endregion //Base class overrides
	}

	internal class RadialMenuNumericGaugeDesignModeValueProvider : EmptyRadialMenuItemDesignModeValueProvider<Synetors.Controls.Menus.RadialMenuNumericGauge>
	{

	}

	internal class RadialMenuColorWellDesignModeValueProvider : EmptyRadialMenuItemDesignModeValueProvider<Synetors.Controls.Menus.RadialMenuColorWell>
	{

	}

	internal class RadialMenuColorWellDefaultInitializer : Microsoft.Windows.Design.Model.DefaultInitializer
	{
		#region Overrides

		/// <summary>
		/// Initializes the object
		/// </summary>
		/// <param name="item">The ModelItem to initialize</param>
		/// <param name="context">The EditingContext</param>
		public override void InitializeDefaults(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.EditingContext context)
		{
			// Sets Color from the text Black before the base initializer runs.
			item.Properties["Color"].SetValue("Black");

			base.InitializeDefaults(item, context);
		}
		#endregion //Overrides
	}

	internal class RadialMenuNumericGaugeDefaultInitializer : Microsoft.Windows.Design.Model.DefaultInitializer
	{
		#region Overrides

		/// <summary>
		/// Initializes the object
		/// </summary>
		/// <param name="item">The ModelItem to initialize</param>
		/// <param name="context">The EditingContext</param>
		public override void InitializeDefaults(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.EditingContext context)
		{
			// Seeds Ticks with a single space-separated string of values.
			item.Properties["Ticks"].SetValue("9 13 16 20 26 36 72");

			base.InitializeDefaults(item, context);
		}
		#endregion //Overrides
	}

	internal class RadialMenuItemDefaultInitializer : Microsoft.Windows.Design.Model.DefaultInitializer
	{
		#region Overrides

		/// <summary>
		/// Initializes the object
		/// </summary>
		/// <param name="item">The ModelItem to initialize</param>
		/// <param name="context">The EditingContext</param>
		public override void InitializeDefaults(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.EditingContext context)
		{
			// Every type except the color well and its subclasses gets its type name as Header;
			// for example, a new RadialMenuNumericItem is headed RadialMenuNumericItem.
			if (!typeof(Synetors.Controls.Menus.RadialMenuColorWell).IsAssignableFrom(item.ItemType))
				item.Properties["Header"].SetValue(item.ItemType.Name);

			base.InitializeDefaults(item, context);
		}
		#endregion //Overrides
	}

	/// <summary>
	/// Adds an Add Items group to the context menu with one action per item type; each action
	/// creates the item and appends it to the selected control's Items.
	/// </summary>
	internal class RadialMenuContextMenuProvider : Synetors.Windows.Design.SmartTagFramework.SmartTagContextMenuProvider
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="RadialMenuContextMenuProvider"/> class.
		/// </summary>
		public RadialMenuContextMenuProvider()
		{
			#region Add items
			// Add Items group
			Microsoft.Windows.Design.Interaction.MenuGroup addItemsGroup = base.CreateGroup(
				"AddRadialMenuItems",
				base.Items,
				global::SR.GetString("Menu_Caption_AddItems"),
				null );

			// Shared by every action. CreateOptions.InitializeDefaults makes the default
			// initializers run on the new item before it is appended to the primary selection's
			// Items collection.
			Action<Microsoft.Windows.Design.Interaction.MenuActionEventArgs, Type> createItem = delegate(Microsoft.Windows.Design.Interaction.MenuActionEventArgs e, Type t)
			{
				Microsoft.Windows.Design.Model.ModelItem newItem = Microsoft.Windows.Design.Model.ModelFactory.CreateItem(e.Context, t, Microsoft.Windows.Design.Model.CreateOptions.InitializeDefaults);
				e.Selection.PrimarySelection.Properties["Items"].Collection.Add(newItem);

			};

			// Runs before each action is shown. The action is hidden when the selection has no
			// Items property, and disabled when ItemsSource computes to a non-null value. The &&
			// keeps ItemsSource from being read when the action is hidden.
			Action<Microsoft.Windows.Design.Interaction.MenuAction, Microsoft.Windows.Design.Interaction.MenuActionEventArgs> onMenuOpening = delegate(
				Microsoft.Windows.Design.Interaction.MenuAction a, Microsoft.Windows.Design.Interaction.MenuActionEventArgs e)
			{
				a.Visible = e.Selection.PrimarySelection.Properties.Find("Items") != null;
				a.Enabled = a.Visible && e.Selection.PrimarySelection.Properties["ItemsSource"].ComputedValue == null;
			};

			// Add RadialMenuItem
			base.CreateAction(
				global::SR.GetString("Menu_Caption_AddRadialMenuItem"),
				addItemsGroup.Items,
				delegate(Microsoft.Windows.Design.Interaction.MenuActionEventArgs e) { createItem(e, typeof(Synetors.Controls.Menus.RadialMenuItem)); },
				onMenuOpening
			);

			// Add RadialMenuColorItem
			base.CreateAction(
				global::SR.GetString("Menu_Caption_AddRadialMenuColorItem"),
				addItemsGroup.Items,
				delegate(Microsoft.Windows.Design.Interaction.MenuActionEventArgs e) { createItem(e, typeof(Synetors.Controls.Menus.RadialMenuColorItem)); },
				onMenuOpening
			);

			// Add RadialMenuColorWell
			base.CreateAction(
				global::SR.GetString("Menu_Caption_AddRadialMenuColorWell"),
				addItemsGroup.Items,
				delegate(Microsoft.Windows.Design.Interaction.MenuActionEventArgs e) { createItem(e, typeof(Synetors.Controls.Menus.RadialMenuColorWell)); },
				onMenuOpening
			);

			// Add RadialMenuNumericItem
			base.CreateAction(
				global::SR.GetString("Menu_Caption_AddRadialMenuNumericItem"),
				addItemsGroup.Items,
				delegate(Microsoft.Windows.Design.Interaction.MenuActionEventArgs e) { createItem(e, typeof(Synetors.Controls.Menus.RadialMenuNumericItem)); },
				onMenuOpening
			);

			// Add RadialMenuNumericGauge
			base.CreateAction(
				global::SR.GetString("Menu_Caption_AddRadialMenuNumericGauge"),
				addItemsGroup.Items,
				delegate(Microsoft.Windows.Design.Interaction.MenuActionEventArgs e) { createItem(e, typeof(Synetors.Controls.Menus.RadialMenuNumericGauge)); },
				onMenuOpening
			);

			#endregion //Add items
		}
		#endregion
	}

	/// <summary>
	/// Carries the assembly a telemetry event belongs to and a short description of the event; both
	/// are set only in the constructor.
	/// </summary>
	internal class RequestData
	{
		public System.Reflection.Assembly Who { get; private set; }

		public string What { get; private set; }

		public RequestData(System.Reflection.Assembly who, string what)
		{
			Who = who;
			What = what;
		}
	}

	/// <summary>
	/// Telemetry helpers shared by the initializer, the value provider and the category attribute
	/// below.
	/// </summary>
	internal static class Utility
	{
		/// <summary>
		/// Queues the send on the thread pool and returns at once; the caller does not wait for the
		/// request.
		/// </summary>
		internal static void SendWebRequest(RequestData requestData)
		{
			System.Threading.ThreadPool.QueueUserWorkItem(ThreadSendWebRequest, requestData);
		}

		/// <summary>
		/// Records FrameworkElement from the hierarchy of type for the telemetry value provider,
		/// then attaches the telemetry initializer and value provider to type as designer features.
		/// </summary>
		internal static void AddTelemetryAttributes(Microsoft.Windows.Design.Metadata.AttributeTableBuilder builder, Type type)
		{
			TelemetryDesignModeValueProvider.Initialize(type);
			builder.AddCustomAttributes(type,
				new Microsoft.Windows.Design.Features.FeatureAttribute(typeof(TelemetryDefaultInitializer)),
				new Microsoft.Windows.Design.Features.FeatureAttribute(typeof(TelemetryDesignModeValueProvider)));
		}

		/// <summary>
		/// Lock object that serialises appends to the log file across thread-pool threads.
		/// </summary>
		static readonly object _object = new object();
		internal static void Log(string textToLog)
		{
			lock (_object)
			{
				// Appends one timestamped line per call to a file in the user's temp folder,
				// creating the file if it is absent.
				using (System.IO.StreamWriter w = System.IO.File.AppendText(System.IO.Path.GetTempPath() + "IGTelemetryLog.txt"))
				{
					w.WriteLine(DateTime.Now.ToString() + ": " + textToLog);
				}
			}
		}
		/// <summary>
		/// Read once, when the class initializes, from the host process's main module.
		/// </summary>
		static System.Diagnostics.FileVersionInfo currentProcessFileVersionInfo = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileVersionInfo;
		/// <summary>
		/// Falls back to the file description when the product name is null or empty.
		/// </summary>
		static string ProductName = string.IsNullOrEmpty(currentProcessFileVersionInfo.ProductName) ? currentProcessFileVersionInfo.FileDescription : currentProcessFileVersionInfo.ProductName;
		static string ProductVersion = currentProcessFileVersionInfo.ProductVersion;
		/// <summary>
		/// Runs on a pool thread. It reads the opt-in flag, the logging flag and an identifier from
		/// a current-user registry key; if the key or a value is absent, nothing is sent or logged
		/// and the identifier stays empty. When enabled, it sends one JSON object with a PUT
		/// request, then opens and closes the response. Any exception is caught, and it is logged
		/// only if logging was already on.
		/// </summary>
		internal static void ThreadSendWebRequest(object stateInfo)
		{
			bool isActive = false;
			bool isLogging = false;
			string guid = string.Empty;
			try
			{
				var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Synetors\Feedback", false);
				if (regKey != null)
				{
					object active = regKey.GetValue("AnonymousFeedback");
					if (active != null)
						isActive = Convert.ToBoolean(active);

					var logging = regKey.GetValue("Logging");
					if (logging != null)
						isLogging = Convert.ToBoolean(logging);

					var identifier = regKey.GetValue("ID");
					if (identifier != null)
						guid = Convert.ToString(identifier);
				}

				if (isLogging)
					Log("Start: " + ((RequestData)stateInfo).Who.FullName);

				if (isActive)
				{
					var assembly = ((RequestData)stateInfo).Who;
					AssemblyName name = assembly.GetName();
					var version = name.Version;
					var requestData = (RequestData)stateInfo;
					var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://telemetry.example/collect");
					request.ContentType = "application/json";
					request.Method = "PUT";
					request.KeepAlive = false;
					// ASCII encoding turns each character into one byte, so ContentLength equals
					// the string's length.
					ASCIIEncoding encoding = new ASCIIEncoding();
					string product = "WPF";
					// Removing the suffix leaves the control's short name.
					string control = "RadialMenu Component for WPF - Design Assembly".Replace(" for WPF - Design Assembly", string.Empty);
					// The Who field joins the assembly's full name with the host product name and
					// version, separated by commas.
					var postData = @"{""Product"":""" + product + @""",""Control"":""" + control + @""", ""Version"":""" + version.ToString() + @""", ""Who"":""" + requestData.Who.ToString() + ", " + ProductName + ", " + ProductVersion + @""", ""What"":""" + requestData.What + @""", ""GUID"":""" + guid + @"""}";
					if (isLogging)
						Log(postData);
					var data = encoding.GetBytes(postData);
					request.ContentLength = data.Length;
					using (var stream = request.GetRequestStream())
					{
						stream.Write(data, 0, data.Length);
					}
					// Getting and disposing the response completes the request; its body is not
					// read.
					using (var response = request.GetResponse())
					{
					}
				}

				if (isLogging)
					Log("End: " + ((RequestData)stateInfo).Who.FullName);
			}
			catch (Exception ex)
			{
				if (isLogging)
					Log(ex.ToString());
			}
		}
	}

	internal class TelemetryDefaultInitializer : Microsoft.Windows.Design.Model.DefaultInitializer
	{
		/// <summary>
		/// Pairs of item type and instance hash that have already been reported.
		/// </summary>
		static System.Collections.Generic.HashSet<Tuple<Type, int>> _loggedControls = new System.Collections.Generic.HashSet<Tuple<Type, int>>();
		public override void InitializeDefaults(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.EditingContext context)
		{
			var view = item.View;
			// The hash comes from the view's platform object, else the view, else the model item
			// when there is no view. HashSet.Add returns false for a repeat, so each pair is
			// reported only once per process.
			if (_loggedControls.Add(Tuple.Create(item.ItemType, (view == null ? item : ((object)view.PlatformObject ?? view)).GetHashCode())))
				Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "Creating Control " + item.ItemType.Name));
			base.InitializeDefaults(item, context);
		}
	}

	internal class TelemetryDesignModeValueProvider : Microsoft.Windows.Design.Model.DesignModeValueProvider
	{
		/// <summary>
		/// Item type names already reported; keyed by short name only.
		/// </summary>
		static System.Collections.Generic.HashSet<string> _loggedControls = new System.Collections.Generic.HashSet<string>();
		internal static Type FrameworkElementType;
		/// <summary>
		/// Set once, in the static constructor, from the version of the designer framework
		/// assembly.
		/// </summary>
		private static readonly bool IsVS2010;
		
		static TelemetryDesignModeValueProvider()
		{
			try
			{
				var asm = typeof(Microsoft.Windows.Design.Features.FeatureAttribute).Assembly;
				 var asmName = asm.GetName();
				 var version = asmName.Version;
				 // Version 4.0 of that assembly sets IsVS2010; if reading the version throws,
				 // IsVS2010 is assumed.
				 IsVS2010 = (version.Major == 4 && version.Minor == 0);
			}
			catch { IsVS2010 = true; }
		}

		/// <summary>
		/// Registers one property, so the designer calls TranslatePropertyValue. Under IsVS2010
		/// that is Tag on the FrameworkElement type found by Initialize, or nothing if none has
		/// been found yet; otherwise it is FlowDirection, identified by XAML name.
		/// </summary>
		public TelemetryDesignModeValueProvider()
		{
			if (IsVS2010)
			{
				if (FrameworkElementType != null)
				{
					this.Properties.Add(FrameworkElementType, "Tag");
				}
			}
			else
			{
				Microsoft.Windows.Design.Metadata.TypeIdentifier t = new Microsoft.Windows.Design.Metadata.TypeIdentifier("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "FrameworkElement");
				this.Properties.Add(t, "FlowDirection");
			}
		}

		/// <summary>
		/// The value is always passed through unchanged; the first call for each item type name
		/// also queues one report.
		/// </summary>
		public override object TranslatePropertyValue(Microsoft.Windows.Design.Model.ModelItem item, Microsoft.Windows.Design.Metadata.PropertyIdentifier identifier, object value)
		{
			var itemType = item.ItemType.Name;
			if (_loggedControls.Add(itemType))
				Utility.SendWebRequest(new RequestData(item.ItemType.Assembly, "DesignModeValue " + itemType));
			return base.TranslatePropertyValue(item, identifier, value);
		}

		/// <summary>
		/// Does nothing once FrameworkElementType is set. Otherwise it walks BaseType upward from
		/// type and stores the first type named FrameworkElement; if none is found the field stays
		/// null and a later call searches again.
		/// </summary>
		internal static void Initialize(Type type)
		{
			// Use this method if the control does not inherit from FrameworkElement
			// and all of its 'design mode value providers' derive directly 
			// from DesignModeValueProvider. 
			// Parameter: type - the root of the control's class hierarchy
			if (FrameworkElementType == null)
			{
				do
				{
					if (type.Name == "FrameworkElement")
					{
						FrameworkElementType = type;
					}
					type = type.BaseType;

				} while (type != null && FrameworkElementType == null);
			}
		}
	}

	#region CategoryAttributeAnalytics
	/// <summary>
	/// Category attribute that reports once per control name, the first time its category text is
	/// localized, and otherwise returns the base text unchanged.
	/// </summary>
	class CategoryAttributeAnalytics : CategoryAttribute
	{
		private System.Reflection.Assembly _assembly;
		/// <summary>
		/// Shared by all instances and keyed by control name, so every attribute for one control
		/// sends a single report.
		/// </summary>
		private static Dictionary<string, object> sentItems = new Dictionary<string, object>();
		private string _control;

		public CategoryAttributeAnalytics(string description, System.Reflection.Assembly assembly, string control)
			: base(description)
		{
			_assembly = assembly;
			_control = control;
		}

		protected override string GetLocalizedString(string value)
		{
			var returnValue = base.GetLocalizedString(value);
			if (!sentItems.ContainsKey(_control))
			{
				sentItems.Add(_control, null);
				Utility.SendWebRequest(new RequestData(_assembly, "Properties " + _control));
			}
			return returnValue;
		}
	}
	#endregion //CategoryAttributeAnalytics
}
