/*
 * An empty credentials service, registered as the ICredentialsService singleton.
 */
namespace MelvoVan.Fico.Services.Security.Authentication
{
    public class CredentialsService : ICredentialsService
    {
    }
}
