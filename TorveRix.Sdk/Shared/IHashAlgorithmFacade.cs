/*
 * Contract for computing the SHA-256 digest of a byte array.
 */
namespace TorveRix.Sdk.Shared
{
    internal interface IHashAlgorithmFacade
    {
        byte[] ComputeSHA256Hash(byte[] buffer);
    }
}
