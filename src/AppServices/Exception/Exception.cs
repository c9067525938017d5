/*
 * Application exception built only from a message plus an inner exception.
 */
namespace Bralerio.AppServices.Exception
{
    public class Exception : System.Exception
    {
        public Exception(string message, System.Exception inner) : base(message, inner)
        {
        }
    }
}
