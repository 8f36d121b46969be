/*
 * Declares asynchronous sign-in with an email and password that returns an AuthenticationResult.
 */
using System.Threading.Tasks;

namespace MelvoVan.Core.Security.Authentication
{
    public interface IBasicAuthenticationManager
    {
        Task<AuthenticationResult> AuthenticateAsync(string email, string password);
    }
}
