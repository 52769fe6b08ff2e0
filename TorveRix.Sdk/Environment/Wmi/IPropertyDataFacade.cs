using System.Management;

namespace TorveRix.Sdk.Environment.Wmi
{
    /// <summary>
    /// A facade to access the underlying properties
    /// </summary>
    internal interface IPropertyDataFacade
    {
        /// <summary>
        /// Gets or sets the underlying property
        /// </summary>
        PropertyData UnderlyingObject { get; set; }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        object Value { get; }
    }
}
