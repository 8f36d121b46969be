namespace MelvoVan.Fico.Helpers
{
    public static class NavigationHelper
    {
        /// <summary>
        /// The name of the page on show; empty, never null, before the first page.
        /// </summary>
        public static string CurrentPage { get; set; } = string.Empty;
    }
}
