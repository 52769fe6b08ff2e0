using System.Collections.Generic;
using System.Management;

namespace TorveRix.Sdk.Environment.Wmi
{
    /// <summary>
    /// A facade to access the underlying ManagementBaseObject.
    /// </summary>
    internal class ManagementBaseObjectFacade : IManagementBaseObjectFacade
    {
        private ManagementBaseObject _underlyingObject;

        /// <summary>
        /// Gets or sets the underlying ManagementBaseObject.
        /// </summary>
        public ManagementBaseObject UnderlyingObject
        {
            get => _underlyingObject;
            set
            {
                _underlyingObject = value;
                // Each assignment replaces Properties with a new list built from the new object,
                // so no facades from an earlier object remain. Assigning null throws while
                // enumerating, after both fields have already changed.
                Properties = new List<IPropertyDataFacade>();
                foreach (PropertyData currentProperty in _underlyingObject.Properties)
                {
                    Properties.Add(new PropertyDataFacade{UnderlyingObject = currentProperty});
                }
            }
        }

        /// <summary>
        /// Gets or sets the property with the specified name.
        /// </summary>
        /// <param name="propertyName">Name of the property to get or set.</param>
        /// <value>
        /// The property with the specified name.
        /// </value>
        public object this[string propertyName]
        {
            // The indexer reads and writes UnderlyingObject directly; Properties is rebuilt only
            // when UnderlyingObject is assigned.
            get => UnderlyingObject[propertyName];
            set => UnderlyingObject[propertyName] = value;
        }

        /// <summary>
        /// Gets the list of properties of the management object.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public List<IPropertyDataFacade> Properties { get; private set; }
    }
}
