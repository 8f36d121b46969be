using Xamarin.Forms;

namespace MelvoVan.Fico
{
    public class App : Application
    {
        /// <summary>
        /// The flavour, as the product id tells it: 1102 is Garvelia, 1103 Retail.
        /// </summary>
        public static bool IsGarvelia { get; set; }

        public static bool IsRetail { get; set; }

        /// <summary>
        /// The corner radius of the number pad's buttons, in pixels.
        /// </summary>
        public static float NumPadRadius { get; set; } = 24;
    }
}
