using Xamarin.Forms;

namespace LineUpMobile.Models.BaseModels
{
    /// <summary>
    /// The colours of the navigation bar and the page background.
    /// </summary>
    public static class ColorManager
    {
        public static readonly Color BackgroundColor = Color.FromHex("#F5F5F5");
        public static readonly Color BarTextColor = Color.Black;
        public static readonly Color BarBackgroundColor = Color.FromHex("#FFCE67");
    }
}
