/*
 * Produces a new random GUID as a string in the default hyphenated 36-character form.
 */
using System;

namespace TorveRix.Sdk.Shared
{
    internal class GuidFacade : IGuidFacade
    {
        public string NewGuidString()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
