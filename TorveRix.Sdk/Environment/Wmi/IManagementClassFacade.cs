using System.Collections.Generic;

namespace TorveRix.Sdk.Environment.Wmi
{
    /// <summary>
    /// A facade that represent a managment class.
    /// </summary>
    internal interface IManagementClassFacade
    {
        /// <summary>
        /// Gets the instance of a management object based on a provided path.
        /// </summary>
        /// <param name="path">The path to get instances for.</param>
        /// <returns>Management object facade collection.</returns>
        List<IManagementBaseObjectFacade> GetInstances(string path);
    }
}
