/*
 * Contract for anything that can hand out a SQLiteConnection.
 */
using SQLite;

namespace LineUpMobile
{
    public interface ISQLite
    {
        SQLiteConnection GetConnection();
    }
}
