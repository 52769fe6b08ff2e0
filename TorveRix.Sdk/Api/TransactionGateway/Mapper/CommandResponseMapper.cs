using System.Collections.Generic;
using System.Threading.Tasks;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Api.TransactionGateway.Mapper
{
    internal class CommandResponseMapper : ICommandResponseMapper
    {
        /// <summary>
        /// The reader's answers known before the transaction starts (its device information), sent with the first gateway call.
        /// </summary>
        public async Task<List<CommandResponse>> GetInitialReaderCommands(ICardReader cardReader)
        {
            // The device information reply is passed on raw, as its backing bytes, and is always
            // marked successful. A failing reader call propagates as an exception.
            var deviceInfo = await cardReader.GetDeviceInfoAsync(true);

            return new List<CommandResponse>
            {
                new CommandResponse
                {
                    IsSuccessful = true,
                    Response = deviceInfo.BackingData
                }
            };
        }
    }
}
