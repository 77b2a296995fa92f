/*
 * A page whose whole content is a web view loading the given address, headed by the given title.
 */
using Xamarin.Forms;

namespace LineUpMobile.Pages
{
    public class DefaultWebView : ContentPage
    {
        public DefaultWebView(string url, string title)
        {
            Title = title;
            Content = new WebView { Source = url };
        }
    }
}
