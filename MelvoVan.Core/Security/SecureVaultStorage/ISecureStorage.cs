/*
 * Declares string key-value storage with get, save, key-existence check and delete, all by key.
 */
namespace MelvoVan.Core.Security.SecureVaultStorage
{
    public interface ISecureStorage
    {
        string GetValueForKey(string key);

        void SaveValueWithKey(string key, string value);

        bool HasKey(string key);

        void DeleteValueWithKey(string key);
    }
}
