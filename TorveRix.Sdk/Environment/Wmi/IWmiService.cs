using System.Collections.Generic;

namespace TorveRix.Sdk.Environment.Wmi
{
    /// <summary>
    /// A service that provides access to the WMI service.
    /// </summary>
    internal interface IWmiService
    {
        /// <summary>
        /// Gets a list of wmi values.
        /// </summary>
        /// <param name="path">The path to get values for.</param>
        /// <param name="properties">The properties wanted.</param>
        /// <returns>
        /// A list of requested values for the provided path and properties.
        /// </returns>
        IList<string> GetWmiValues(string path, string[] properties);
    }
}
