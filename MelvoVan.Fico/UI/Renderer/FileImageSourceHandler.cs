/*
 * Registered as the Android handler for FileImageSource. It returns an already completed task
 * whose Bitmap is null for every source, without using the context or the cancellation token.
 */
using Android.Content;
using Android.Graphics;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportImageSourceHandler(typeof(FileImageSource), typeof(MelvoVan.Fico.UI.Renderer.FileImageSourceHandler))]

namespace MelvoVan.Fico.UI.Renderer
{
    public class FileImageSourceHandler : IImageSourceHandler
    {
        public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken))
        {
            return Task.FromResult<Bitmap>(null);
        }
    }
}
