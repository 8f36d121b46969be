/*
 * Enumerates error codes that are reported through the IUserException.ErrorCode property.
 */
namespace MelvoVan.Core.Diagnostics
{
    public enum ExceptionError
    {
        Error_ReadDummyBankBalances,
    }
}
