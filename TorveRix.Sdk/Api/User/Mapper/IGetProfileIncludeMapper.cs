using TorveRix.Sdk.Api.User.Dto;
using System.Collections.Generic;

namespace TorveRix.Sdk.Api.User.Mapper
{
    /// <summary>
    /// Interface for returning the query list from inclusion data.
    /// </summary>
    internal interface IGetProfileIncludeMapper
    {
        /// <summary>
        /// Gets the query list from the dto object.
        /// </summary>
        /// <param name="include">The dto data to get the include query list from.</param>
        /// <returns>The string list of include parameters for the api headers.</returns>
        List<string> ToGetQueryList(GetProfileInclude include);
    }
}
