using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// json object with name value pairs
	/// </summary>
	[System.ComponentModel.DesignTimeVisible( false )]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class JsonDictionaryObject : JsonDictionaryItem
	{
		/// <summary>
		/// The dictionary has no defined order, so this list keeps insertion order for GetKeys and
		/// serialization.
		/// </summary>
		private List<string> _propertyKeys = new List<string>();

		private Dictionary<string, JsonDictionaryItem> _items = new Dictionary<string, JsonDictionaryItem>();

        /// <summary>
        /// Constructor
        /// </summary>
        public JsonDictionaryObject()
        {

        }

		/// <summary>
		/// Returns true if there is a valid string value for this member.
		/// </summary>
		/// <param name="key">name of item to retrieve as string</param>
		/// <returns>true if value exists and is string, else false</returns>
		public bool HasString(string key)
		{
			// Present but of another type, including null or a nested object, counts as absent.
			return this._items.ContainsKey(key) && this._items[key] is JsonDictionaryValue &&
				((JsonDictionaryValue)this._items[key]).Type == JsonDictionaryValueType.StringValue;
		}

		/// <summary>
		/// Returns true if there is a valid number value for this member.
		/// </summary>
		/// <param name="key">name of item to retrieve as number</param>
		/// <returns>true if value exists and is number, false otherwise</returns>
		public bool HasNumber(string key)
		{
			return this._items.ContainsKey(key) && this._items[key] is JsonDictionaryValue &&
				((JsonDictionaryValue)this._items[key]).Type == JsonDictionaryValueType.NumberValue;
		}

		/// <summary>
		/// Returns true if there is a valid boolean value for this member.
		/// </summary>
		/// <param name="key">name of value to retrieve as boolean</param>
		/// <returns>true if value exists and is bool, false otherwise</returns>
		public bool HasBoolean(string key)
		{
			return this._items.ContainsKey(key) && this._items[key] is JsonDictionaryValue &&
				((JsonDictionaryValue)this._items[key]).Type == JsonDictionaryValueType.BooleanValue;
		}

		/// <summary>
		/// Gets the named property as a string.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string GetString( string key )
		{
			if ( !this.HasString( key ) )
			{
				return null;
			}

			// Values built by the parser hold strings here; one set directly with another object
			// type would fail this cast.
			return (string)( (JsonDictionaryValue)this._items[ key ] ).Value;
		}

		/// <summary>
		/// Gets the named property as a number.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public double GetNumber( string key )
		{
			if ( !this.HasNumber( key ) )
			{
				// Missing or non-number members read as NaN, which cannot be told apart from a
				// stored NaN.
				return double.NaN;
			}

			// The parser always stores doubles; a boxed int set directly would throw here,
			// although serialization accepts ints.
			return (double)( (JsonDictionaryValue)this._items[ key ] ).Value;
		}

		/// <summary>
		/// Gets the named property as a boolean.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public bool GetBoolean( string key )
		{
			if ( !this.HasBoolean( key ) )
			{
				// Missing or non-boolean members read as false, the same as a stored false.
				return false;
			}

			return (bool)( (JsonDictionaryValue)this._items[ key ] ).Value;
		}

		/// <summary>
		/// Adds the specified item with the specified key.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="item"></param>
		public void AddItem(string key, JsonDictionaryItem item)
		{
			// Only a new key is appended, so replacing a value keeps the member's original
			// position.
			if (!_items.ContainsKey(key))
			{
				this._propertyKeys.Add(key);
			}

			this._items[key] = item;
		}

		/// <summary>
		/// Removes member with given key.
		/// </summary>
		/// <param name="key"></param>
		public void RemoveItem(string key)
		{
			if (this._items.ContainsKey(key))
			{
				this._propertyKeys.Remove(key);
			}

			this._items.Remove(key);
		}

		/// <summary>
		/// Removes all members.
		/// </summary>
		public void ClearItems()
		{
			this._propertyKeys.Clear();

			this._items.Clear();
		}

		/// <summary>
		/// Gets or sets item with given key.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public JsonDictionaryItem this[string key]
		{
			get
			{
				// Unlike the typed getters, a missing key throws KeyNotFoundException here.
				return this._items[key];
			}
			set
			{
				// Same ordering rule as AddItem; the parser relies on this setter for every
				// member.
				if (!this._items.ContainsKey(key))
				{
					this._propertyKeys.Add(key);
				}

				this._items[key] = value;
			}
		}

		/// <summary>
		/// Gets whether this dictionary has member with key
		/// </summary>
		/// <param name="key">key to test</param>
		/// <returns></returns>
		public bool ContainsKey(string key)
		{
			return this._items.ContainsKey(key);
		}

		/// <summary>
		/// Gets list of property names.
		/// </summary>
		/// <returns></returns>
		public string[] GetKeys()
		{
			return this._propertyKeys.ToArray();
		}

		/// <summary>
		/// Converts this json object to string and stores to writer
		/// </summary>
		/// <param name="writer">JsonWriter to write data</param>
		protected internal override void ToJsonHelper(JsonWriter writer)
		{
			writer.Write("{");
			writer.NewLine();
			writer.IncreaseIndent();

			string[] keys = this.GetKeys();

			if (keys != null)
			{
				for (int i = 0; i < keys.Length; i++)
				{
					if (i > 0)
					{
						writer.WriteLine(",");
					}

					string key = keys[i];

					// Each listed key must also be in _items; both collections are changed
					// together to keep this true.
					JsonDictionaryItem value = this._items[key];

					// Keys are always quoted on output even though the parser accepts them
					// unquoted.
					writer.Write("\"" + Escape(key) + "\": ");

					if (value == null)
					{
						writer.Write("null");
					}
					else
					{
						value.ToJsonHelper(writer);
					}
				}
			}

			writer.NewLine();
			writer.DecreaseIndent();
			writer.Write("}");
		}
	}
}
