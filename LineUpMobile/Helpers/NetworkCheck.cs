/*
 * Reports whether the Connectivity plugin currently sees a network, returning true only when
 * IsConnected is true.
 */
using Xamarin.Forms;
using Plugin.Connectivity;

namespace LineUpMobile.Helpers
{
    public class NetworkCheck
    {
        public static bool Connected()
        {
            if (CrossConnectivity.Current.IsConnected == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
