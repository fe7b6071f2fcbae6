/*
 * An exception whose message is the collection's Business messages, one per line.
 */
namespace Bralerio.AppServices.Exception
{
    public class Exception : System.Exception
    {
        public Exception(ErrorCollection errorCollection)
            : base(string.Join(System.Environment.NewLine, errorCollection.Filter(ErrorTypes.Business)))
        {
        }
    }
}
