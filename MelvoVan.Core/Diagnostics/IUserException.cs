/*
 * Declares a contract exposing one ExceptionError code from the implementing type.
 */
namespace MelvoVan.Core.Diagnostics
{
    public interface IUserException
    {
        ExceptionError ErrorCode { get; }
    }
}
