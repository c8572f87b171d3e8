/*
 * An exception type with the usual message and inner-exception constructors, plus settable flags
 * marking which credential, session, token or nonce check failed.
 */
using System;
using System.Runtime.Serialization;

namespace TimeKeeping.AndroidApp
{
    public class CustomPortalException : Exception
    {
        #region Constructors

        public CustomPortalException(SerializationInfo info, StreamingContext context)
        {

        }

        public CustomPortalException() : base()
        {

        }

        public CustomPortalException(string message) : base(message)
        {

        }

        public CustomPortalException(string message, Exception ex) : base(message, ex)
        {

        }
        #endregion

        /// <summary>
        /// No constructor sets these flags, so each starts false until the thrower sets it, and
        /// more than one may be true.
        /// </summary>
        public bool InvalidCredentials { get; set; }
        public bool SessionsHasExpired { get; set; }
        public bool InvalidSession { get; set; }
        public bool InvalidToken { get; set; }
        public bool InvalidNonce { get; set; }
    }
}
