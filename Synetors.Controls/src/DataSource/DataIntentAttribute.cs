/*
 * Attaches an intent string to a property or field; several may be applied to one member, and each
 * intent is fixed at construction.
 */
using System;

namespace Synetors.Controls.DataSource
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class DataIntentAttribute : Attribute, IDataIntentAttribute
    {
        public DataIntentAttribute(string intent)
        {
            Intent = intent;
        }

        public string Intent
        {
            get;
            private set;
        }
    }
}
