/*
 * Error kinds for ErrorCollection, where Business is the only one.
 */
namespace Bralerio.AppServices.Exception
{
    public enum ErrorTypes
    {
        Business
    }
}
