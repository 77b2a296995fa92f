using System;

namespace LineUpMobile.Models.Exceptions
{
    /// <summary>
    /// A call that needs a signed-in user was made without a token.
    /// </summary>
    public class UnAuthorizedException : Exception
    {
        public UnAuthorizedException() : base("Not authorized") { }
    }
}
