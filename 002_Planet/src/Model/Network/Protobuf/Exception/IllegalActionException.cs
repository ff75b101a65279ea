/*
 * Exception carrying only a message text, derived from ApplicationException.
 */
using System;

namespace Planet.Model.Network.Protobuf.Exception
{
    public class IllegalActionException : ApplicationException
    {
        public IllegalActionException(string s) : base(s)
        {
        }
    }
}
