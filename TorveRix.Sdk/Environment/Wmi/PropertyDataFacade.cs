using System.Management;

namespace TorveRix.Sdk.Environment.Wmi
{
    /// <summary>
    /// A facade to access the underlying properties
    /// </summary>
    internal class PropertyDataFacade : IPropertyDataFacade
    {
        /// <summary>
        /// Gets or sets the underlying property
        /// </summary>
        public PropertyData UnderlyingObject { get; set; }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name => UnderlyingObject.Name;

        /// <summary>
        /// Gets the property value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public object Value => UnderlyingObject.Value;
    }
}
