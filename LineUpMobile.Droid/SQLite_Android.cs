/*
 * Registered with the Xamarin.Forms dependency service, this Android implementation of ISQLite
 * opens SQLite connections to a database file in the app's personal folder.
 */
using System;
using System.IO;
using LineUpMobile.Droid;
using LineUpMobile.Helpers;
[assembly: Xamarin.Forms.Dependency(typeof(SQLite_Android))]
namespace LineUpMobile.Droid
{
    public class SQLite_Android : ISQLite
    {
        public SQLite_Android() {}

        public SQLite.SQLiteConnection GetConnection()
        {
            // Each call returns a new connection, and the caller owns it; true makes sqlite-net
            // store DateTime values as ticks.
            return new SQLite.SQLiteConnection(
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    DbHelper.GetDatabaseFileName()), true);
        }
    }
}
