using System.Threading.Tasks;
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.CardReader
{
    /// <summary>
    /// Get takes a DeviceInfoResponse the caller already holds, so it needs no Task. GetAsync takes
    /// only the reader.
    /// </summary>
    internal interface ICardReaderInformationService
    {
        /// <summary>
        /// Retrieves the card reader information
        /// </summary>
        /// <param name="cardReader">The card reader</param>
        /// <returns>The card reader information</returns>
        Task<CardReaderInformation> GetAsync(ICardReader cardReader);

        /// <param name="cardReader">The card reader</param>
        /// <param name="deviceInfoResponse">The associated device info</param>
        /// <returns>The card reader information</returns>
        CardReaderInformation Get(ICardReader cardReader, DeviceInfoResponse deviceInfoResponse);
    }
}
