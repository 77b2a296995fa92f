using LineUpMobile.Models.Exceptions;
using LineUpMobile.Models.Static;
using System;
using System.Linq;

namespace LineUpMobile.Services
{
    public static class ExceptionHandler
    {
        /// <summary>
        /// The text to show the user for an exception: the server's messages for an ApiException,
        /// a request to log in for an UnAuthorizedException, else the exception's message.
        /// </summary>
        public static string Handle(Exception exception)
        {
            if (exception is ApiException)
            {
                return string.Join(Environment.NewLine, exception.Data.Values.Cast<object>());
            }
            if (exception is UnAuthorizedException)
            {
                return StringResource.PleaseLogIn;
            }
            return exception.Message;
        }
    }
}
