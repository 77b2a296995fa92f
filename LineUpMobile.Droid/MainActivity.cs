namespace LineUpMobile.Droid
{
    /// <summary>
    /// Stands where MainActivity starts Xamarin.Forms and loads the app: here it starts the
    /// stand-in phone (stubs/Phone), which runs the app and reads the user's input.
    /// </summary>
    public static class MainActivity
    {
        public static void Main()
        {
            new StandIn.Phone().Run(() => new App());
        }
    }
}
