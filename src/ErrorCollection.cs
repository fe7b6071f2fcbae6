/*
 * Keeps error messages with their type, in the order they were added. Add always tags a message
 * Business, and Filter returns the messages of one type in that order.
 */
using System.Collections.Generic;

namespace Bralerio.AppServices.Exception
{
    public class ErrorCollection
    {
        private List<KeyValuePair<ErrorTypes, string>> errors = new List<KeyValuePair<ErrorTypes, string>>();

        public void Add(string message)
        {
            this.errors.Add(new KeyValuePair<ErrorTypes, string>(ErrorTypes.Business, message));
        }

        public List<string> Filter(ErrorTypes errorType)
        {
            return this.errors.FindAll(error => error.Key == errorType).ConvertAll(error => error.Value);
        }
    }
}
