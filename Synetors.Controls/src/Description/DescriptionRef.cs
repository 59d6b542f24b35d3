/*
 * A named reference that keeps a list of change registrations, each pairing a container, a target
 * object, a property name and a handler. RefCount is the number of registrations. NotifyChanged
 * calls every handler in registration order with the old and new value. The Unregister methods
 * drop entries matched by target and property, by target alone, by container, or all at once.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
   internal class DescriptionRef
    {
        private string _name;
        public DescriptionRef(string name)
        {
            _name = name;
            this.ValueChangedTargets = new List<RefValueChangedTarget>();
        }
        public string Name 
        { 
            get 
            {
                return _name;
            }
        }
        public int RefCount 
        { 
            get
            {
                // Counts registrations, not distinct targets: one target registered for two
                // properties counts as 2.
                return this.ValueChangedTargets.Count;
            }
        }
        internal List<RefValueChangedTarget> ValueChangedTargets { get; set; }
        public bool HasSystemValue { get; internal set; }
        public void RegisterValueChanged(object container, object target, string property, DescriptionRefValueChangedEventHandler handler)
        {
            this.ValueChangedTargets.Add(new RefValueChangedTarget() { 
                Container = container,
                Target = target, 
                PropertyName = property, 
                Handler = handler });
        }
        public void UnregisterValueChanged(object container, object target, string property)
        {
            // Walks backwards so that RemoveAt does not shift entries not yet checked. Targets are
            // compared by reference and property names by string value.
            for (int i =  this.ValueChangedTargets.Count -1; i >=0; i--)
            {
                if (this.ValueChangedTargets[i].Target == target && this.ValueChangedTargets[i].PropertyName == property)
                {
                    this.ValueChangedTargets.RemoveAt(i);
                }
            }
        }
        public void UnregisterValueChangedForTarget(object target)
        {
            for (int i = this.ValueChangedTargets.Count - 1; i >= 0; i--)
            {
                if (this.ValueChangedTargets[i].Target == target)
                {
                    this.ValueChangedTargets.RemoveAt(i);
                }
            }
        }
        public void UnregisterValueChangedForContainer(object container)
        {
            for (int i = this.ValueChangedTargets.Count - 1; i >= 0; i--)
            {
                if (this.ValueChangedTargets[i].Container == container)
                {
                    this.ValueChangedTargets.RemoveAt(i);
                }
            }
        }
        public void UnregisterAll()
        {
            this.ValueChangedTargets.Clear();
        }
        public void UnregisterAllValueChanged(object target)
        {
            for (int i = this.ValueChangedTargets.Count - 1; i >= 0; i--)
            {
                if (this.ValueChangedTargets[i].Target == target)
                {
                    this.ValueChangedTargets.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Each handler gets this reference as sender and its own new event args object. The count
        /// is reread on each pass, so a registration added by a handler is called in the same
        /// notification.
        /// </summary>
        public void NotifyChanged(object oldValue, object newValue)
        {
            for (int i = 0; i < this.ValueChangedTargets.Count; i++)
            {
                this.ValueChangedTargets[i].Handler.Invoke(this, new DescriptionRefValueChangedEventArgs()
                {
                    OldValue = oldValue, NewValue = newValue
                } );
            }
        }
    }
}
