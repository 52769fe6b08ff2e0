/*
 * Computes the 32-byte SHA-256 digest of a byte array, creating and disposing a hash instance on
 * each call.
 */
using System.Security.Cryptography;

namespace TorveRix.Sdk.Shared
{
    internal class HashAlgorithmFacade : IHashAlgorithmFacade
    {
        public byte[] ComputeSHA256Hash(byte[] buffer)
        {
            using (var sha256 = SHA256.Create())
                return sha256.ComputeHash(buffer);
        }
    }
}
