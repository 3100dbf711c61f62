// Stand-in for the obfuscator's string-decryption runtime (SecureLoader), which is not available.
// It holds the product's texts at the offsets that the code uses, written from their callers.
using System.Collections.Generic;

namespace SecureLoader
{
    public static class PayloadLoader
    {
        private static readonly Dictionary<int, string> Strings = new Dictionary<int, string>
        {
            { 5034, " already exists." },
            { 8898, "User" },
            { 8928, "Role" },
            { 8952, "A built-in role can not be deleted." },
            { 9026, "The role can not be deleted while users have it." },
            { 9114, "The user limit of the licence has been reached." },
            { 9224, "A user with the e-mail address " },
            { 9394, "The e-mail address is already used by user {0}." },
            { 9532, "The user does not exist." },
            { 9584, "User Extension" },
            { 9620, "The extension is already used by another user." }
        };

        public static string DecodeEncryptedString(int id)
        {
            return Strings[id];
        }
    }
}
