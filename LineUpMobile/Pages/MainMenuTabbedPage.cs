/*
 * A tab bar of three pages; the order they are added in, Appointments, Contact, Profile, is the
 * order of the tabs.
 */
using LineUpMobile.Views;
using Xamarin.Forms;

namespace LineUpMobile.Pages
{
    public class MainMenuTabbedPage : TabbedPage
    {
        public MainMenuTabbedPage()
        {
            Children.Add(new Appointments());
            Children.Add(new Contact());
            Children.Add(new Profile());
        }
    }
}
