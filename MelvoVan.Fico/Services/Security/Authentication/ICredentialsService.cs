namespace MelvoVan.Fico.Services.Security.Authentication
{
    /// <summary>
    /// The user's credentials, handed to the persistence context; no member is called here.
    /// </summary>
    public interface ICredentialsService
    {
    }
}
