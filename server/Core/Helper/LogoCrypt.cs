using System;
using System.Security.Cryptography;
using System.Text;

namespace NetOpenX.Rest.Core.Helper
{
    public static class LogoCrypt
    {
        /// <summary>
        /// The key the companion service trusts for the given name: its SHA-256 hash in Base64.
        /// </summary>
        public static string GenerateKey(string name)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(name)));
        }
    }
}
