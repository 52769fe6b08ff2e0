using System.Collections.ObjectModel;

namespace TorveRix.Sdk.Device.Protocol.Emv.Response
{
    /// <summary>
    /// Works in two stages. FindAllResponses extracts framed responses from raw bytes and also
    /// returns a potential candidate. FromArray parses the bytes into an uninterpreted
    /// GenericResponse for the typed converters.
    /// </summary>
    internal interface IGenericResponseParser
    {
        /// <summary>
        /// Finds any response with in a given byte[] stream.
        /// </summary>
        Collection<byte[]> FindAllResponses(byte[] data, out byte[] potentialCandidate, bool lookAhead = true);
        
        /// <summary>
        /// Parse provided data stream into a GenericResponse object that does not hold data interpretation logic.
        /// Use GenericResponseConverter<> to convert generic objects to specific reader commands responses.
        /// </summary>
        /// <param name="data">Response bytes stream.</param>
        /// <returns>Object holding the response information.</returns>
        GenericResponse FromArray(byte[] data);
    }
}
