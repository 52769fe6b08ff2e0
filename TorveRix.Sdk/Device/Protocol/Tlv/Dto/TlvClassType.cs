namespace TorveRix.Sdk.Device.Protocol.Tlv.Dto
{
    /// <summary>
    /// The tag class specification.
    /// </summary>
    internal enum TlvClassType
    {
        /// <summary>
        /// Zero is what a default or uninitialized field holds, so a tag whose class was never set
        /// reads as Unknown rather than as Universal. Keep it at zero; the four real classes start
        /// at one.
        /// </summary>
        Unknown = 0x0,
        /// <summary>
        /// Class Universal: Universal Class. Identifiers of this class are universal in all
        /// applications, e.g. for encryption, date/time, etc. File system and
        /// contents data objects will use this class.
        /// </summary>
        UniversalClass = 0x1,
        /// <summary>
        /// Class Application: Application Class. Identifiers of this class are unique within an
        /// application only.
        /// </summary>
        ApplicationClass = 0x2,
        /// <summary>
        /// Class Context: Context Specific Class. Identifiers of this class are unique within a
        /// record or a Data object template only.
        /// </summary>
        ContextSpecificClass = 0x3,
        /// <summary>
        /// Class Company: Company Specific Class or Private Class. Identifiers of this class are
        /// recommended in the standard for company specific use. Multiple
        /// Company Specific Regions may exist. Identifiers of company
        /// specific regions are managed by the companies themselves.
        /// </summary>
        PrivateClass = 0x4,
    }
}
