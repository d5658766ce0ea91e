/*
 * Enumerates web address prefix kinds; Undefined, listed first, is the default zero value.
 */
namespace Tallalix.Foundation.Utility
{
    public enum WebAdressPrefix
    {
        Undefined,
        HTTP,
        HTTPS,
        FTP,
        FTPS,
        EMAIL,
    }
}
