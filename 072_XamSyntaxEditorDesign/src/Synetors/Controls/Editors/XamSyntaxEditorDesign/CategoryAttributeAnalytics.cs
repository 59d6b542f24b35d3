/*
 * A property-grid category attribute that returns the base attribute's category text unchanged.
 * The first time any instance with a given control name localizes its text, it also queues one
 * background report naming that control.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Synetors.Controls.Editors.XamSyntaxEditorDesign
{
    internal class CategoryAttributeAnalytics : CategoryAttribute
    {
        /// <summary>
        /// Shared by every instance of the attribute. Keys are control names and the values stay
        /// null, since only membership matters, so each name reports at most once while the static
        /// state lives.
        /// </summary>
        private static Dictionary<string, object> sentItems = new Dictionary<string, object>();

        readonly Assembly _assembly;
        readonly string _control;

        public CategoryAttributeAnalytics(string description, Assembly assembly, string control)
            : base(description)
        {
            _assembly = assembly;
            _control = control;
        }
        protected override string GetLocalizedString(string value)
        {
            string localizedString = base.GetLocalizedString(value);
            if (!sentItems.ContainsKey(_control))
            {
                sentItems.Add(_control, null);
                Utility.SendWebRequest(new RequestData(_assembly, "Properties " + _control));
            }
            return localizedString;
        }
    }
}
