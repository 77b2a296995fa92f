using LineUpMobile.Models.Authentication;
using System.Threading.Tasks;

namespace LineUpMobile.DAL.Authentication
{
    /// <summary>
    /// Both calls are anonymous. In AuthenticationRepository, a non-success status surfaces as the
    /// exception built by Utility.CreateApiException.
    /// </summary>
    internal interface IAuthenticationRepository
    {
        /// <summary>
        /// Registers a user
        /// </summary>
        /// <param name="userToRegister">User to add</param>
        /// <returns>A token for the authenticated user</returns>
        Task<Token> Register(RegisterBindingModel userToRegister);

        /// <summary>
        /// Logs in a user 
        /// </summary>
        /// <param name="userToLogin">User to login</param>
        /// <returns>A token for the authenticated user</returns>
        Task<Token> Login(LoginBindingModel userToLogin);
    }
}
