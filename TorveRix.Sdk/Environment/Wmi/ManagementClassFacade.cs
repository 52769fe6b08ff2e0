using System.Collections.Generic;
using System.Management;

namespace TorveRix.Sdk.Environment.Wmi
{
    /// <summary>
    /// A facade that represent a managment class.
    /// </summary>
    internal class ManagementClassFacade : IManagementClassFacade
    {
        /// <summary>
        /// Gets the instance of a management object based on a provided path.
        /// </summary>
        /// <param name="path">The path to get instances for.</param>
        /// <returns>
        /// Management object facade collection.
        /// </returns>
        public List<IManagementBaseObjectFacade> GetInstances(string path)
        {
            // Returns a new list, empty when the class has no instances. The class and its
            // instance collection are disposed on return, after which the wrapped objects are
            // handed out.
            var managementObjectFacadeCollection = new List<IManagementBaseObjectFacade>();
            using var managementClass = new ManagementClass(path);
            using ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
            foreach (ManagementBaseObject currentManagementObject in managementObjectCollection)
            {
                managementObjectFacadeCollection.Add(new ManagementBaseObjectFacade
                {
                    UnderlyingObject = currentManagementObject
                });
            }

            return managementObjectFacadeCollection;
        }
    }
}
