using System;

namespace PrideNex.Desktop.DataPersistence
{
	public interface IPersistData : IDisposable
	{
		string BasePath { get; }

		/// <summary>
		/// Check Exists before Retrieve when default(T) is a valid stored value.
		/// </summary>
		bool Exists(string key);

		//  Delete if it exists, otherwise do nothing
		void Delete(string key);

		//  will store and overwrite
		void Store(string key, object data);

		//  returns default(T) if does not exist
		T Retrieve<T>(string key);
	}
}
