/*
 * Both exception types wrap a caught exception, reuse its message, keep it as the inner exception
 * and attach an ExceptionError code that can be translated through a localization manager.
 */
using MelvoVan.Core.Localization;
using System;

namespace MelvoVan.Core.Diagnostics
{
    public class UserWebException : Exception, IUserException
    {
        public UserWebException(Exception ex, ExceptionError error) : base(ex.Message, ex)
        {
            this.ErrorCode = error;
        }

        public ExceptionError ErrorCode { get; }
    }

    public class UserRepositoryException : Exception, IUserException
    {
        public UserRepositoryException(Exception ex, ExceptionError error) : base(ex.Message, ex)
        {
            this.ErrorCode = error;
        }

        public ExceptionError ErrorCode { get; }
    }
}
