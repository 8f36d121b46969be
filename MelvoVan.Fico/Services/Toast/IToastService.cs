/*
 * Shows a text toast for either a short or a long duration.
 */
namespace MelvoVan.Fico.Services.Toast
{
    public enum ToastLength
    {
        Short,
        Long
    }

    public interface IToastService
    {
        void ShowToast(string text, ToastLength length);
    }
}
