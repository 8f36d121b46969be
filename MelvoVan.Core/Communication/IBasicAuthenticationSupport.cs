/*
 * Declares a contract for objects that carry a settable username and password.
 */
namespace MelvoVan.Core.Communication
{
    public interface IBasicAuthenticationSupport
    {
        string Username { get; set; }

        string Password { get; set; }
    }
}
