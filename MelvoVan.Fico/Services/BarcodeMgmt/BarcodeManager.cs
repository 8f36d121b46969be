/*
 * An empty barcode manager that adds no members to IBarcodeManager.
 */
namespace MelvoVan.Fico.Services.BarcodeMgmt
{
  public class BarcodeManager : IBarcodeManager
  {
  }
}
