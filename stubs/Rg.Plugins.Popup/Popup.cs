// Stand-in for the Rg.Plugins.Popup package (not served by the registry here): only the members
// that the app calls. It keeps the stack of open popups, which the stand-in phone shows on top of
// the current page.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions { Center, Bottom }
}

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>How a popup scales and moves in and out; the phone stand-in draws no motion.</summary>
    public class ScaleAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>A page shown over the current page until it is popped.</summary>
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }
        public bool CloseWhenBackgroundIsClicked { get; set; }

        protected internal virtual Task OnDisappearingAnimationBegin()
        {
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        /// <summary>The open popups, the last on top.</summary>
        public static readonly List<PopupPage> PopupStack = new List<PopupPage>();

        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            PopupStack.Add(page);
            return Task.CompletedTask;
        }

        public static async Task PopAllPopupAsync(this INavigation navigation, bool animate = true)
        {
            while (PopupStack.Count > 0)
            {
                PopupPage page = PopupStack[PopupStack.Count - 1];
                await page.OnDisappearingAnimationBegin();
                PopupStack.Remove(page);
            }
        }
    }
}
