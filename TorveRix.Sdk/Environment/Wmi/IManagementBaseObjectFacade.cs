using System.Collections.Generic;
using System.Management;

namespace TorveRix.Sdk.Environment.Wmi
{
    /// <summary>
    /// A facade to access the underlying ManagementBaseObject.
    /// </summary>
    internal interface IManagementBaseObjectFacade
    {
        /// <summary>
        /// Gets or sets the underlying ManagementBaseObject.
        /// </summary>
        ManagementBaseObject UnderlyingObject { get; set; }

        /// <summary>
        /// Gets or sets the property with the specified name.
        /// </summary>
        /// <param name="propertyName">Name of the property to get or set.</param>
        /// <value>
        /// The property with the specified name.
        /// </value>
        object this[string propertyName] { get; set; }

        /// <summary>
        /// Gets the list of properties of the management object.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        List<IPropertyDataFacade> Properties { get; }
    }
}
