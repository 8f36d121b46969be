namespace MelvoVan.Fico.Helpers
{
    /// <summary>
    /// An in-app event sent through the MessagingCenter under its ActivityName.
    /// </summary>
    public class ActivityEvent
    {
        public string ActivityName { get; set; }

        public string AlertText { get; set; }

        public string TitleText { get; set; }
    }
}
