/*
 * Turns an RTF time group into a DateTime. The group map visits the children of creatim or revtim
 * groups. The tag map stores the numbers from yr, mo, dy, hr, min and sec into fields. LoadInfo
 * reuses one instance per thread, resets it with Initialize, builds the DateTime from the fields
 * and hands it to the caller's callback. Cleanup runs even when reading fails.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
    internal class TimeInterpreter : InterpreterBase<TimeInterpreter>
    {
        /// <summary>
        /// The lookup maps are static, so they are built once and shared by every instance.
        /// </summary>
        private static readonly Dictionary<string, Action<TimeInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<TimeInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
        /// <summary>
        /// Each thread keeps its own cached instance, passed by reference to GetInstance, so
        /// concurrent loads on different threads do not share field state.
        /// </summary>
        [ThreadStatic]
        private static TimeInterpreter _instance;

        private int _year;
        private int _month;
        private int _day;
        private int _hour;
        private int _minute;
        private int _second;

        public TimeInterpreter()
        {

        }

        protected override Dictionary<string, Action<TimeInterpreter, IRtfGroup>> GroupActionMap
        {
            get { return _groupActionMap; }
        }

        /// <summary>
        /// Fields are reset before each use because the instance is reused. A tag absent from the
        /// group keeps its default; for example, a group with only yr and mo yields day 1 at
        /// midnight.
        /// </summary>
        protected override void Initialize(RichTextDocumentInterpreter owner)
        {
            _year = 1970;
            _month = 1;
            _day = 1;
            _hour = _minute = _second = 0;

            base.Initialize(owner);
        }

        /// <summary>
        /// Forwards the report to the owning document interpreter.
        /// </summary>
        public override void OnUnsupportedContentDetected()
        {
            _owner.OnUnsupportedContentDetected();
        }

        protected override Dictionary<string, Action<TimeInterpreter, IRtfTag>> TagActionMap
        {
            get { return _tagActionMap; }
        }

        private static Dictionary<string, Action<TimeInterpreter, IRtfGroup>> CreateGroupActionMap()
        {
            var groupActionMap = new Dictionary<string, Action<TimeInterpreter, IRtfGroup>>();

            // Both group names share the same action.
            groupActionMap["creatim"] =
                groupActionMap["revtim"] = (interpreter, group) => interpreter.VisitChildrenOfGroup(group, canCreateContentNodes: true);

            return groupActionMap;
        }

        private static Dictionary<string, Action<TimeInterpreter, IRtfTag>> CreateTagActionMap()
        {
            // Each tag overwrites its field, so a repeated tag keeps the last value read.
            return new Dictionary<string, Action<TimeInterpreter, IRtfTag>>()
            {
                ["yr"] = (interpreter, tag) => interpreter._year = tag.ValueAsNumber,
                ["mo"] = (interpreter, tag) => interpreter._month = tag.ValueAsNumber,
                ["dy"] = (interpreter, tag) => interpreter._day = tag.ValueAsNumber,
                ["hr"] = (interpreter, tag) => interpreter._hour = tag.ValueAsNumber,
                ["min"] = (interpreter, tag) => interpreter._minute = tag.ValueAsNumber,
                ["sec"] = (interpreter, tag) => interpreter._second = tag.ValueAsNumber,
            };
        }

        public static void LoadInfo(RichTextDocumentInterpreter owner, IRtfGroup group, Action<DateTime> completedCallback)
        {
            var interpreter = GetInstance(ref _instance);

            try
            {
                interpreter.Initialize(owner);

                interpreter.VisitGroup(@group);

                // DateTime's constructor throws ArgumentOutOfRangeException for values such as
                // month 13 or day 0. In that case the callback is not called, and the finally
                // block still runs Cleanup.
                completedCallback(new DateTime(
                    interpreter._year, interpreter._month, interpreter._day,
                    interpreter._hour, interpreter._minute, interpreter._second));
            }
            finally
            {
                interpreter.Cleanup();
            }
        }
    }
}
