/*
 * Represents a failed web connection as a kind of WebException; the constructor that takes only an
 * exception supplies a fixed default message and keeps that exception as the inner one.
 */
using System;
using System.Net;

namespace SelroRex.Exceptions
{
    public class WebConnectionException : WebException
    {
        public WebConnectionException()
        { }
        public WebConnectionException(string message)
            : base(message)
        { }
        public WebConnectionException(Exception ex)
            : this("A web connection error occurred.", ex)
        { }
        public WebConnectionException(string message, Exception ex)
            : base(message, ex)
        { }
    }
}
