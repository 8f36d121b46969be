using Plugin.SecureStorage;
using MelvoVan.Core.Testing;

namespace MelvoVan.Core.Security.SecureVaultStorage
{
	/// <summary>
	/// Represents a secure storage in iOS Keychain and Android SharedPreference. Values are stored using a key-value pair. 
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class SecureStorage : ISecureStorage
	{

		/// <summary>
		/// Gets the value for the given key.
		/// </summary>
		/// <param name="key">The unique key</param>
		/// <returns></returns>
		public string GetValueForKey(string key)
		{
			// All four methods go straight to CrossSecureStorage.Current, so this class keeps no
			// state of its own. Every instance sees the same entries as any other code in the app
			// that uses the plugin.
			return CrossSecureStorage.Current.GetValue(key);
		}

		/// <summary>
		/// Stores the value with a given key.
		/// </summary>
		/// <param name="key">The unqiue key for the value</param>
		/// <param name="value">The value to save</param>
		public void SaveValueWithKey(string key, string value)
		{
			CrossSecureStorage.Current.SetValue(key, value);
		}

		/// <summary>
		/// Determines whether the secure storage has a key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		public bool HasKey(string key)
		{
			// Use this to tell a missing key apart from a stored value before reading it.
			return CrossSecureStorage.Current.HasKey(key);
		}

		/// <summary>
		/// Deletes the value associated with the given key.
		/// </summary>
		/// <param name="key">The unique key</param>
		public void DeleteValueWithKey(string key)
		{
			CrossSecureStorage.Current.DeleteKey(key);
		}
	}
}
