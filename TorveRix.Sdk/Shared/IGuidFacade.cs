/*
 * Contract for producing new GUID strings, so that the source can be replaced.
 */
namespace TorveRix.Sdk.Shared
{
    internal interface IGuidFacade
    {
        string NewGuidString();
    }
}
