/*
 * XAML markup extension that turns a Source resource name into an ImageSource loaded from an
 * embedded resource of SourceAssembly, which defaults to the assembly of the instance's runtime
 * type.
 */
using System;
using System.Reflection;
using MelvoVan.Core.Testing;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelvoVan.Core.UI.MarkupExtensions
{
    [ExcludeFromCodeCoverage]
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        protected Assembly SourceAssembly;

        public ImageResourceExtension() : this(null)
        {
        }

        public ImageResourceExtension(Assembly sourceAssembly)
        {
            SourceAssembly = sourceAssembly ?? GetType().GetTypeInfo().Assembly;
        }

        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null Source yields null rather than an image.
            return Source == null
                ? null
                : ImageSource.FromResource(Source, SourceAssembly);
        }
    }
}
