using System;
using System.Security.Cryptography;
using System.Text;

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.BuiltIn
{
    /// <summary>
    /// Encrypts passwords for storing them (in the user's settings and in jobs) and decrypts them
    /// for use. The encryption is the current user's data protection: only the same user decrypts.
    /// </summary>
    public static class PasswordConverter
    {
        /// <summary>
        /// The password encrypted, as Base64 text; null stays null.
        /// </summary>
        public static object Encrypt(string password)
        {
            if (password == null)
                return null;
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// The password that Encrypt gave the text for. Text that does not decrypt (another user's,
        /// or not encrypted at all) throws if throwonerror, else gives null.
        /// </summary>
        public static object Decrypt(string text, bool throwonerror)
        {
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (Exception e) when (!throwonerror && (e is FormatException || e is CryptographicException || e is ArgumentNullException))
            {
                return null;
            }
        }
    }
}
