namespace MelvoVan.Fico.Services.BarcodeMgmt
{
  /// <summary>
  /// Registered for the app's barcode scanning; no member is called here.
  /// </summary>
  public interface IBarcodeManager
  {
  }
}
