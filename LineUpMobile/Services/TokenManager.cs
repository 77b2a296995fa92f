using LineUpMobile.Models.Authentication;
using SQLite;
using System.Collections.Generic;
using Xamarin.Forms;

namespace LineUpMobile.Services
{
    /// <summary>
    /// Keeps the signed-in user's token in the phone's SQLite file, opened through the platform's
    /// ISQLite.
    /// </summary>
    public class TokenManager
    {
        readonly SQLiteConnection database;

        public TokenManager()
        {
            database = DependencyService.Get<ISQLite>().GetConnection();
            database.CreateTable<Token>();
        }

        public List<Token> GetTokens()
        {
            return database.Table<Token>().ToList();
        }

        public void SaveToken(Token token)
        {
            database.Insert(token);
        }

        public void DeleteToken(int id)
        {
            database.Delete<Token>(id);
        }
    }
}
