/*
 * Opens the signature app, checks whether it is installed, and returns its package name.
 */
namespace MelvoVan.Fico.Services.SignatureApp
{
  public interface ISignatureApp
  {
    void OpenSignatureApp();

    bool IsSignatureAppInstalled();

    string PackageName();
  }
}
