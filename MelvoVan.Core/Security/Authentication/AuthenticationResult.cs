/*
 * Holds the outcome of an authentication attempt, built either from a failure exception or from a
 * non-blank response string.
 */
using System;

namespace MelvoVan.Core.Security.Authentication
{
    public class AuthenticationResult
    {
        public AuthenticationResult(Exception exception)
        {
            if (exception == null)
                throw new ArgumentNullException(nameof(exception), "Authentication exception must not be NULL.");

            AuthenticationException = exception;
        }

        public AuthenticationResult(string response)
        {
            if (string.IsNullOrWhiteSpace(response))
                throw new ArgumentException("Token must neither be NULL nor EMPTY or WHITESPACE.", nameof(response));

            Response = response;
        }

        public string Response { get; internal set; }

        public Exception AuthenticationException { get; internal set; }

        /// <summary>
        /// False when an exception is set or the response is blank, including values changed later
        /// through the internal setters.
        /// </summary>
        public bool Success => (AuthenticationException == null && !String.IsNullOrWhiteSpace(Response));
    }
}
