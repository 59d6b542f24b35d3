using System;
using System.Collections;
using System.Reflection;

namespace Synetors
{
	/// <summary>
	/// Reads and writes a value on an item by a property path: dotted member names, where a
	/// bracketed step ("[Total]") is a dictionary key or a string indexer (such as a
	/// DataRowView column). Member lookups are cached per item type.
	/// </summary>
	public class FastReflectionHelper
	{
		private string _propertyName;
		private string[] _steps;
		private Type _cachedType;
		private MemberInfo _cachedMember;

		public FastReflectionHelper()
		{
		}

		/// <param name="useTraditionalReflection">Callers pass false; every access goes through
		/// reflection either way.</param>
		/// <param name="propertyName">The property path.</param>
		public FastReflectionHelper(bool useTraditionalReflection, string propertyName)
		{
			this.PropertyName = propertyName;
		}

		public string PropertyName
		{
			get
			{
				return _propertyName;
			}
			set
			{
				_propertyName = value;
				_steps = value == null ? new string[0] : value.Split('.');
				_cachedType = null;
				_cachedMember = null;
			}
		}

		/// <summary>
		/// The value at the path, or null when the item or any step on the way is null or
		/// missing.
		/// </summary>
		public object GetPropertyValue(object item)
		{
			object current = item;
			for (int i = 0; i < _steps.Length && current != null; i++)
			{
				current = ReadStep(current, _steps[i], i == _steps.Length - 1);
			}
			return current;
		}

		/// <summary>
		/// Sets the value at the last step of the path; nothing happens when the path cannot be
		/// followed.
		/// </summary>
		public void SetPropertyValue(object item, object value)
		{
			object current = item;
			for (int i = 0; i < _steps.Length - 1 && current != null; i++)
			{
				current = ReadStep(current, _steps[i], false);
			}
			if (current == null || _steps.Length == 0)
			{
				return;
			}
			string step = _steps[_steps.Length - 1];
			if (IsKey(step))
			{
				string key = step.Substring(1, step.Length - 2);
				IDictionary dictionary = current as IDictionary;
				if (dictionary != null)
				{
					dictionary[key] = value;
					return;
				}
				PropertyInfo indexer = current.GetType().GetProperty("Item", new Type[] { typeof(string) });
				if (indexer != null && indexer.CanWrite)
				{
					indexer.SetValue(current, value, new object[] { key });
				}
				return;
			}
			MemberInfo member = FindMember(current.GetType(), step, _steps.Length == 1);
			PropertyInfo property = member as PropertyInfo;
			if (property != null && property.CanWrite)
			{
				property.SetValue(current, value, null);
			}
			FieldInfo field = member as FieldInfo;
			if (field != null)
			{
				field.SetValue(current, value);
			}
		}

		private static bool IsKey(string step)
		{
			return step.Length >= 2 && step[0] == '[' && step[step.Length - 1] == ']';
		}

		private object ReadStep(object current, string step, bool cache)
		{
			if (IsKey(step))
			{
				string key = step.Substring(1, step.Length - 2);
				IDictionary dictionary = current as IDictionary;
				if (dictionary != null)
				{
					return dictionary.Contains(key) ? dictionary[key] : null;
				}
				PropertyInfo indexer = current.GetType().GetProperty("Item", new Type[] { typeof(string) });
				return indexer != null ? indexer.GetValue(current, new object[] { key }) : null;
			}
			MemberInfo member = FindMember(current.GetType(), step, cache && _steps.Length == 1);
			PropertyInfo property = member as PropertyInfo;
			if (property != null)
			{
				return property.GetValue(current, null);
			}
			FieldInfo field = member as FieldInfo;
			return field != null ? field.GetValue(current) : null;
		}

		private MemberInfo FindMember(Type type, string name, bool cache)
		{
			if (cache && type == _cachedType)
			{
				return _cachedMember;
			}
			MemberInfo member = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			if (member == null)
			{
				member = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
			}
			if (cache)
			{
				_cachedType = type;
				_cachedMember = member;
			}
			return member;
		}
	}
}
