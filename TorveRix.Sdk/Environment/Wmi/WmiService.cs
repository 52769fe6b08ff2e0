using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Unity;

namespace TorveRix.Sdk.Environment.Wmi
{
    /// <summary>
    /// A service that provides access to the WMI service.
    /// </summary>
    internal class WmiService : IWmiService
    {
        [Dependency]
        public IManagementClassFacade ManagementClassFacade
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a list of wmi values.
        /// </summary>
        /// <param name="path">The path to get values for.</param>
        /// <param name="properties">The properties wanted.</param>
        /// <returns>
        /// A list of requested values for the provided path and properties.
        /// </returns>
        public IList<string> GetWmiValues(string path, string[] properties)
        {
            // All instances are flattened into one list, instance by instance. Within each
            // instance, matched properties follow the object's own order. Two instances listing A
            // before B give [A1, B1, A2, B2]. Names the object lacks are skipped, which shortens
            // the list.
            var values = new List<string>();
            List<IManagementBaseObjectFacade> managementObjects = ManagementClassFacade.GetInstances(path);

            if (managementObjects.Count == 0)
            {
                // A class with no instances yields an empty list.
                return values;
            }

            foreach (IManagementBaseObjectFacade currentManagementObject in managementObjects)
            {
                IEnumerable<Tuple<string, string>> currentProperties = ExtractProperties(currentManagementObject, properties);
                values.AddRange(currentProperties.Select(item => item.Item2));
            }

            return values;
        }

        /// <summary>
        /// Extracts the name and values of a wmi property.
        /// </summary>
        /// <param name="managementObject">The management object.</param>
        /// <param name="properties">The properties wanted.</param>
        /// <returns>
        /// A list of tuple Name - Value.
        /// </returns>
        private IEnumerable<Tuple<string, string>> ExtractProperties(IManagementBaseObjectFacade managementObject, string[] properties)
        {
            var propertyNameValueCollection = new List<Tuple<string, string>>();

            foreach (IPropertyDataFacade currentProperty in managementObject.Properties)
            {
                // This is a case-sensitive ordinal match, so names must be spelled exactly as WMI
                // reports them.
                if (!properties.Contains(currentProperty.Name))
                {
                    continue;
                }

                try
                {
                    // A null value becomes an empty string, so every matched property adds exactly
                    // one entry. Callers can then index by position.
                    string propertyValue = managementObject[currentProperty.Name] != null ? managementObject[currentProperty.Name].ToString() : string.Empty;
                    propertyNameValueCollection.Add(Tuple.Create(currentProperty.Name, propertyValue));
                }
                catch (ManagementException)
                {
                    // A failed read also adds an empty string rather than dropping the entry,
                    // keeping positions aligned.
                    propertyNameValueCollection.Add(Tuple.Create(currentProperty.Name, string.Empty));
                }
            }

            return propertyNameValueCollection;
        }
    }
}
