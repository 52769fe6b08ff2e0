/*
 * Plain data holder that the facade fills for each Bluetooth GATT reader it finds.
 */
using TorveRix.Sdk.Device.Reader;

namespace TorveRix.Sdk.Device.Facade.Dto
{
    public class CardReaderInformation
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public CardReaderType CardReaderType { get; set; }
    }
}
