/*
 * Sends commands to a card reader over an attached connection and waits for the matching response.
 * The send path encodes the command, transmits it, and then polls the connection's ReceivedData
 * queue. Bytes are added to a buffer and split into framed responses, and any bytes left over are
 * kept for the next poll. ACKs and unsolicited messages are handled along the way, and the first
 * other response becomes the result. SetConnection must be called first: every send checks
 * Connection and throws ReaderCommunicationException when it is missing.
 */
using TorveRix.Sdk.Device.Protocol.Emv.Command;
using TorveRix.Sdk.Device.Protocol.Emv.Command.Converter;
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using TorveRix.Sdk.Device.Protocol.Emv.Response.Converter;
using TorveRix.Sdk.Device.Reader.Connection;
using TorveRix.Sdk.Device.Reader.Event;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Unity;

namespace TorveRix.Sdk.Device.Reader
{
    internal abstract class CardReader : ICardReader
    {
        // cardreader status
        public const int MaxCommandRetransmissions = 3;
        /// <summary>
        /// Unparsed bytes piling up past this size are dropped when the next poll starts, so a
        /// stream that never frames cannot grow without limit.
        /// </summary>
        public const int IncomingDataBufferMaxLength = 1048576; // 1,024 * 1024: in bytes = 1 Mb

        // events
        public event EventHandler<UnsolicitedMessageReceivedEventArgs> UnsolicitedMessageReceived;

        [Dependency]
        public IDeviceInfoResponseConverter DeviceInfoResponseConverter { get; set; }

        [Dependency]
        public IGenericCommandConverter GenericCommandConverter { get; set; }

        [Dependency]
        public IUnsolicitedMessageResponseConverter UnsolicitedMessageResponseConverter { get; set; }

        [Dependency]
        public IGenericResponseParser GenericResponseParser { get; set; }

        [Dependency]
        public IBaseCommandConverter BaseCommandConverter { get; set; }

        public IBaseConnection Connection { get; protected set; }

        /// <summary>
        /// This reads through Connection, so it needs SetConnection to have run first.
        /// </summary>
        public ConnectionType Media => Connection.GetConnectionType();

        public abstract string FirmwareIdentifier { get; }

        /// <summary>
        /// Each poll blocks up to this long on the connection queue, so the response timeout is
        /// only checked about once per period.
        /// </summary>
        protected virtual int DataPollPeriodMillis => 2500;
        /// <summary>
        /// If no ACK arrives within this time after a transmission, polling stops and the command
        /// is sent again.
        /// </summary>
        protected virtual int AckTimeoutMillis => 10000;
        /// <summary>
        /// After a failed send, the thread pauses for this long before the next transmission.
        /// </summary>
        protected virtual int CommandRepeatTimeoutMillis => 1000;
        /// <summary>
        /// The value is in seconds and is multiplied by 1000 wherever a timeout in milliseconds is
        /// needed, for example 60 becomes 60000 ms.
        /// </summary>
        protected virtual int ResponseTimeoutSeconds => 60;

        private DeviceInfoResponse _deviceInfo;

        public void SetConnection(IBaseConnection connection)
        {
            if (connection == null)
                throw new ArgumentNullException(nameof(connection));

            Connection = connection;
        }

        public async Task<DeviceInfoResponse> GetDeviceInfoAsync(
            bool useCache = false,
            CancellationToken cancellationToken = default)
        {
            if (Connection == null)
                throw new ReaderCommunicationException("Reader connection not set.");

            // The cache is used only when the caller asks for it and an earlier call filled it.
            // Every call that goes to the reader replaces the cached value.
            if (_deviceInfo != null && useCache)
                return _deviceInfo;

            var response = await SendCommandAsync(
                    new DeviceInfoCommand(),
                    ResponseTimeoutSeconds * 1000,
                    cancellationToken)
                .ConfigureAwait(false);

            _deviceInfo = DeviceInfoResponseConverter.ConvertTo(response);
            return _deviceInfo;
        }

        public Task<GenericResponse> SendCommandAsync(CardReaderCommand cmd,
            CancellationToken cancellationToken = default)
        {
            if (Connection == null)
                throw new ReaderCommunicationException("Reader connection not set.");

            var command = GenericCommandConverter.FromArray(cmd.Command);
            var defaultTimeoutMillis = ResponseTimeoutSeconds * 1000;
            // A zero or negative per-command timeout falls back to ResponseTimeoutSeconds * 1000,
            // which is 60000 ms by default.
            var timeout = cmd.TimeoutMillis > 0 ? cmd.TimeoutMillis : defaultTimeoutMillis;
            return SendCommandAsync(command, timeout, cancellationToken);
        }

        public async Task<GenericResponse> SendCommandAsync(BaseCommand cmd, int timeoutMillis,
            CancellationToken cancellationToken = default)
        {
            if (Connection == null)
                throw new ReaderCommunicationException("Reader connection not set.");

            if (cmd == null)
                throw new ArgumentNullException(nameof(cmd));

            if (timeoutMillis <= 0)
                throw new ArgumentOutOfRangeException(nameof(timeoutMillis), "Timeout must be greater than 0");

            // the Cts throws the OperationCanceledException if the Token is set to 'true'
            string communicationErrorMessage = null;
            for (int i = 0;
                 i < MaxCommandRetransmissions;
                 i++) // after max retries, we do not wait for ack/response to return
            {
                cancellationToken.ThrowIfCancellationRequested();

                // A non-null result is the exception message from a failed send. The next
                // transmission starts right away, because TransmitCommandAsync has already paused.
                communicationErrorMessage = await TransmitCommandAsync(cmd).ConfigureAwait(false);
                if (communicationErrorMessage != null)
                    continue;

                // Both timers are created again for each transmission, so every retransmission
                // gets the full response time and the full ACK time.
                using var cmdTimeoutToken = new CancellationTokenSource();
                cmdTimeoutToken.CancelAfter(timeoutMillis);

                using var ackTimeoutToken = new CancellationTokenSource();
                ackTimeoutToken.CancelAfter(AckTimeoutMillis);

                byte[] dataToParse = new byte[0];
                bool ackReceived = false;
                // A null newData returns to this check, so the loop ends only on response timeout,
                // ACK timeout, cancellation or a returned response.
                while (!cmdTimeoutToken.IsCancellationRequested) // keep polling for data until we receive our response
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    if (!ackReceived && ackTimeoutToken.IsCancellationRequested) // we waited long enough for the Ack; abort
                    {
                        communicationErrorMessage = "Timeout waiting for reader response";
                        break;
                    }

                    // check for new data
                    var newData = await TryTakeIncomingDataAsync(dataToParse, cancellationToken).ConfigureAwait(false);
                    if (newData == null)
                        continue; // no new data to parse: nothing to do

                    // check if we received our command response
                    dataToParse = newData;
                    // Leftover bytes of a partial frame are written back into dataToParse, so a
                    // response that spans two polls is joined on the next pass.
                    var parsedCommands = ParseCommands(ref dataToParse);

                    // check if entire transaction is cancelled by reader/card
                    if (parsedCommands.FirstOrDefault(c => c.IsNack()) != null)
                    {
                        // One NACK throws away the whole batch, including any real response in it.
                        // Polling goes on without retransmitting, and this message is what gets
                        // reported if time runs out.
                        communicationErrorMessage = "Reader rejects communication with NACK";
                        continue;
                    }

                    // A clean batch clears an earlier NACK or send-error message, so a later
                    // timeout reports the default text instead.
                    communicationErrorMessage = null;
                    foreach (var response in parsedCommands)
                    {
                        if (response.IsAck()) // ACK occurred: we sent our command correctly
                        {
                            ackReceived = true;
                            continue;
                        }

                        // ordinary unsolicited message: notify event listeners and keep waiting for cmd response
                        if (UnsolicitedMessageResponseConverter.IsUnsolicitedMessage(response))
                        {
                            OnUnsolicitedMessageReceived(response);
                            continue;
                        }

                        // The first response that is neither an ACK nor an unsolicited message is
                        // returned. Any later responses in the same batch, and any buffered
                        // leftover bytes, are dropped.
                        return response;
                    }
                } // end cmdTimeout loop

                // Once the reader has ACKed, the command is not sent again even though the
                // response timed out. The exception below is thrown with the current message.
                if (ackReceived)
                    break; // GUARD STAT: registered command was sent correctly but the data are not what we expected
            } // end retransmission attempts loop. Abort

            if (communicationErrorMessage == null)
                communicationErrorMessage = "No response from reader";

            throw new ReaderCommunicationException(communicationErrorMessage);
        }

        protected ICollection<GenericResponse> ParseCommands(ref byte[] dataToParse)
        {
            var parsedCommands = new List<GenericResponse>();
            // The parser returns complete frames and hands back through unparsedData whatever
            // trailing bytes it could not frame yet.
            var arrays = GenericResponseParser.FindAllResponses(dataToParse, out byte[] unparsedData, true);
            dataToParse = unparsedData;

            foreach (byte[] data in arrays)
            {
                try
                {
                    // A frame that fails to parse is skipped, so one bad frame does not stop the
                    // frames after it.
                    parsedCommands.Add(GenericResponseParser.FromArray(data));
                }
                catch
                {
                    // avoid blocking the communication if we receive corrupted commands
                }
            }

            return parsedCommands;
        }

        protected async Task<byte[]> TryTakeIncomingDataAsync(byte[] storedData, CancellationToken cancellationToken)
        {
            var result = storedData;
            // The stored buffer is discarded when it is null or larger than 1048576 bytes, and
            // only the new chunk is kept.
            if (result == null || result.Length > IncomingDataBufferMaxLength)
                result = new byte[0];

            byte[] newData = null;
            try
            {
                // The blocking TryTake runs on a pool thread and waits up to DataPollPeriodMillis.
                // A null ReceivedData counts as no data.
                var hasNewData = await Task.Run(
                        () => Connection.ReceivedData?.TryTake(out newData, DataPollPeriodMillis, cancellationToken) ??
                              false,
                        cancellationToken)
                    .ConfigureAwait(false);

                if (!hasNewData)
                    return null;
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                // Any failure other than cancellation becomes a ReaderCommunicationException with
                // no message.
                throw new ReaderCommunicationException();
            }


            if (result.Length == 0)
                return newData;

            var existingDataLength = result.Length;
            // Stored and new bytes are joined, for example 3 stored bytes plus 5 new bytes give an
            // 8-byte buffer with the new bytes at offsets 3 to 7.
            Array.Resize(ref result, existingDataLength + newData.Length);
            Array.Copy(newData, 0, result, existingDataLength, newData.Length);

            return result;
        }

        private void OnUnsolicitedMessageReceived(GenericResponse response)
        {
            try
            {
                var messageResponse = UnsolicitedMessageResponseConverter.ConvertTo(response);
                // Handlers run synchronously on the polling path, so a slow handler delays the
                // wait for the response. Their exceptions are swallowed along with conversion
                // errors.
                UnsolicitedMessageReceived?.Invoke(this, new UnsolicitedMessageReceivedEventArgs(messageResponse));
            }
            catch
            {
                // don't let this exception keep us from parsing other data
            }
        }

        private async Task<string> TransmitCommandAsync(BaseCommand cmd)
        {
            try
            {
                var commandBytes = BaseCommandConverter.ToArray(cmd);
                await Connection.SendDataAsync(commandBytes).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The event is never set, so WaitOne simply blocks this thread for the full
                // CommandRepeatTimeoutMillis.
                using (var timeout = new ManualResetEvent(false))
                    timeout.WaitOne(CommandRepeatTimeoutMillis); // wait a bit before retrying

                return ex.Message; // retry communication
            }

            return null; // no error
        }
    }
}
