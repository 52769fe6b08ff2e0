using System.Security.Cryptography;

namespace TorveRix.Sdk.Shared
{
    internal class HashAlgorithmFacade : IHashAlgorithmFacade
    {
        public byte[] ComputeSHA256Hash(byte[] buffer)
        {
            return SHA256.Create().ComputeHash(buffer);
        }
    }
}
