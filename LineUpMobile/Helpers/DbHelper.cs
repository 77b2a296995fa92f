/*
 * Supplies the fixed SQLite database file name, with no directory part.
 */
namespace LineUpMobile.Helpers
{
    public class DbHelper
    {
        const string dbName = "ldblineup.db3";

        public static string GetDatabaseFileName()
        {
            return dbName;
        }
    }
}
