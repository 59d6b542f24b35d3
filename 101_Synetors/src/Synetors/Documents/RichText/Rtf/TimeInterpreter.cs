using System;
using System.Collections.Generic;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Model;
using Itenso.Rtf.Support;

namespace Synetors.Documents.RichText.Rtf
{
	/// <summary>
	/// Interpreter for the RTF creation/revision time group.
	/// </summary>
	internal class TimeInterpreter : InterpreterBase<TimeInterpreter>
	{
		#region Private members

		/// <summary>
		/// The action maps are static, so they are built once and shared by every instance and
		/// thread. They hold no per-instance state.
		/// </summary>
		private static readonly Dictionary<string, Action<TimeInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<TimeInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		private int _year;
		private int _month;
		private int _day;
		private int _hour;
		private int _minute;
		private int _second;

		#endregion Private members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TimeInterpreter"/> class.
		/// </summary>
		public TimeInterpreter()
		{
		}

		#endregion Constructor

		#region Base class overrides

		/// <summary>
		/// Gets the actions defined for accessing &lt;group name&gt; items when visiting this interpreter.
		/// </summary>
		protected override Dictionary<string, Action<TimeInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		/// <summary>
		/// Performs initialization on this interpreter instance prior to visiting it
		/// (or to any of its children).
		/// </summary>
		/// <param name="owner">The RTF document interpreter that owns this interpreter.</param>
		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			// These defaults keep the DateTime valid when tags are missing. For example, a group
			// with only yr2005 and mo3 gives 1 March 2005 at 00:00:00.
			this._year = 1970;
			this._month = 1;
			this._day = 1;
			this._hour = 0;
			this._minute = 0;
			this._second = 0;

			// The fields are reset before base initialization, so a reused instance never carries
			// over values from a previous group.
			base.Initialize(owner);
		}

		/// <summary>
		/// Notification that we encountered content in the document that we
		/// do not support.
		/// </summary>
		public override void OnUnsupportedContentDetected()
		{
			this._owner.OnUnsupportedContentDetected();
		}

		/// <summary>
		/// Gets the actions defined for accessing control tag items when visiting this interpreter.
		/// </summary>
		protected override Dictionary<string, Action<TimeInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion Base class overrides

		#region Action delegates

		private static Dictionary<string, Action<TimeInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			Dictionary<string, Action<TimeInterpreter, IRtfGroup>> map = new Dictionary<string, Action<TimeInterpreter, IRtfGroup>>();
			// Creation and revision times share one handler. The caller's callback decides which
			// date the result is.
			map["creatim"] = map["revtim"] = delegate(TimeInterpreter i, IRtfGroup g)
			{
				i.VisitChildrenOfGroup(g, null, null, null, true);
			};
			return map;
		}

		private static Dictionary<string, Action<TimeInterpreter, IRtfTag>> CreateTagActionMap()
		{
			Dictionary<string, Action<TimeInterpreter, IRtfTag>> map = new Dictionary<string, Action<TimeInterpreter, IRtfTag>>();
			// A repeated tag overwrites the earlier value. Values are stored as read, with no
			// range check here.
			map["yr"] = delegate(TimeInterpreter i, IRtfTag t) { i._year = t.ValueAsNumber; };
			map["mo"] = delegate(TimeInterpreter i, IRtfTag t) { i._month = t.ValueAsNumber; };
			map["dy"] = delegate(TimeInterpreter i, IRtfTag t) { i._day = t.ValueAsNumber; };
			map["hr"] = delegate(TimeInterpreter i, IRtfTag t) { i._hour = t.ValueAsNumber; };
			map["min"] = delegate(TimeInterpreter i, IRtfTag t) { i._minute = t.ValueAsNumber; };
			map["sec"] = delegate(TimeInterpreter i, IRtfTag t) { i._second = t.ValueAsNumber; };
			return map;
		}

		#endregion Action delegates

		#region LoadInfo

		/// <summary>
		/// ThreadStatic gives each thread its own cached instance. Loads running on different
		/// threads therefore never share the fields.
		/// </summary>
		[ThreadStatic]
		private static TimeInterpreter _instance;

		public static void LoadInfo(RichTextDocumentInterpreter owner, IRtfGroup group, Action<DateTime> completedCallback)
		{
			TimeInterpreter instance = GetInstance(ref _instance);
			try
			{
				instance.Initialize(owner);

				instance.VisitGroup(group);

				// The DateTime constructor throws ArgumentOutOfRangeException for values such as
				// mo13 or dy0. The exception propagates and the callback is not called.
				completedCallback(new DateTime(instance._year, instance._month, instance._day, instance._hour, instance._minute, instance._second));
			}
			finally
			{
				// Cleanup runs even when visiting or building the DateTime throws, so the cached
				// instance stays reusable.
				instance.Cleanup();
			}
		}

		#endregion LoadInfo
	}
}
