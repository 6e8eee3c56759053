/*
 * Defines the status codes that the user database methods return, and a SUCCEEDED test. Callers
 * use that test instead of comparing with S_OK, so S_FALSE also counts as success.
 */
namespace Syritia.SecurityManager
{
    using System.Diagnostics.CodeAnalysis;

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "HRESULTs")]
    public static class HRESULTs
    {
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_FAIL = unchecked((int)0x80004005);              /* Unspecified error  */
        public const int E_NOTIMPL = unchecked((int)0x80004001);           /* Not implemented    */
        public const int E_INVALIDARG = unchecked((int)0x80070057);        /* One or more arguments are invalid */

        public static bool SUCCEEDED(int HRESULT)
        {
            bool status = false;

            // The E_ values have their top bit set, so as an int they are negative and fail here.
            // S_OK (0) and S_FALSE (1) pass.
            if (HRESULT >= 0)
            {
                status = true;
            }

            return status;
        }
    }
}
