using System;
using System.Collections.ObjectModel;
using System.Linq;
using TorveRix.Sdk.Device.Net;
using Unity;

namespace TorveRix.Sdk.Device.Protocol.Emv.Response
{
    internal class GenericResponseParser : IGenericResponseParser
    {
        [Dependency]
        public ICrc16 Crc16 { get; set; }

        /// <summary>
        /// Splits a byte stream into frames that start with STX and have ETX where the header
        /// length says they end; the CRC is not checked here. Complete frames are returned, and the
        /// first incomplete one comes back through potentialCandidate so the caller can keep it for
        /// the next read. Other bytes appear in neither output.
        /// </summary>
        public Collection<byte[]> FindAllResponses(byte[] data, out byte[] potentialCandidate, bool lookAhead = true)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            // We found no new candidates yet.
            potentialCandidate = new byte[] {};

            var responses = new Collection<byte[]>();
            var currentStartPosition = 0;
            int candidateResponseStart;

            while (currentStartPosition < data.Length
                   && (candidateResponseStart = Array.IndexOf(data, MessageSpec.Stx, currentStartPosition)) > -1)
            {
                // Reached constant of message length + STX + ETX
                if (candidateResponseStart + MessageSpec.MinimumMessageLength - 1 >= data.Length)
                {
                    // Potential candidate might be a response but there is not enough data to tell for sure
                    // Check if we found another potential candidate or this is the first one.
                    if (lookAhead == false || potentialCandidate.Length == 0)
                    {
                        // With lookAhead only the first incomplete candidate is kept, but scanning
                        // goes on, since that STX may have been a data byte rather than a frame
                        // start.
                        var candidate = new byte[data.Length - candidateResponseStart];
                        Array.Copy(data, candidateResponseStart, candidate, 0, candidate.Length);
                        potentialCandidate = candidate;
                    }

                    if (lookAhead == false || currentStartPosition == data.Length)
                        break;

                    currentStartPosition = candidateResponseStart + 1;
                    continue;
                }

                // Safe ToInt16 call (not expecting IndexOutOfBoundsException)
                var candidateResponsePayloadLength = BitConverter.ToInt16(
                                                          new byte[]
                                                          {
                                                              data[candidateResponseStart + 2],
                                                              data[candidateResponseStart + 1]
                                                          }, 0) & MessageSpec.HeaderPayloadLengthFieldMask;

                // Calculate where the full message would end based on header values 
                // and check if we have enough data to tell anything for sure.
                // We do not check for ETX because it could be part of the message or CRC.
                var candidateMessageLength = candidateResponsePayloadLength
                                             + ((data[candidateResponseStart + 1] & 0x80) == 0x80
                                                 ? 12
                                                 : 7);

                // The header bytes are swapped so BitConverter reads them big-endian on a
                // little-endian host. Overhead is 7 bytes for unprotected frames (STX, two header
                // bytes, one byte before the module id, two CRC bytes, ETX) or 12 when header bit
                // 0x80 is set; e.g. length 4 gives an 11-byte frame.
                if (data.Length < candidateResponseStart + candidateMessageLength)
                {
                    // Potential candidate might be a response but there is not enough data to tell for sure
                    // Check if we found another potential candidate or this is the first one.
                    if (lookAhead == false || potentialCandidate.Length == 0)
                    {
                        // We found a potential candidate but not enough data to tell anything for sure.
                        var candidate = new byte[data.Length - candidateResponseStart];
                        Array.Copy(data, candidateResponseStart, candidate, 0, candidate.Length);
                        potentialCandidate = candidate;
                    }

                    if (lookAhead == false || currentStartPosition == data.Length)
                        break;

                    currentStartPosition = candidateResponseStart + 1;
                    continue;
                }

                // An STX without ETX at the implied end is not a frame start; resume from the next
                // byte.
                if (data[candidateResponseStart + candidateMessageLength - 1] != MessageSpec.Etx)
                {
                    currentStartPosition = candidateResponseStart + 1;
                    continue;
                }

                var candidateResponse = new byte[candidateMessageLength];
                Array.Copy(data, candidateResponseStart, candidateResponse, 0, candidateResponse.Length);
                responses.Add(candidateResponse);
                // Scanning resumes after the frame, so STX bytes inside its payload or CRC are
                // never taken as frame starts.
                currentStartPosition = candidateResponseStart + candidateMessageLength;
            }

            return responses;
        }

        /// <summary>
        /// Validates and decodes one frame cut by FindAllResponses; bad length, framing or CRC
        /// throws before any response is returned.
        /// </summary>
        public GenericResponse FromArray(byte[] data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (data.Length < MessageSpec.MinimumMessageLength)
                throw new ArgumentOutOfRangeException(nameof(data), "Data bytes less than message mimimum length");
            if (data[0] != MessageSpec.Stx || data[data.Length - 1] != MessageSpec.Etx)
                throw new ArgumentException("Data start/end byte does not comply to protocol STX/ETX requirements");

            // Byte 1 is the high header byte; swapped so BitConverter on a little-endian host
            // reads it big-endian.
            var responseHeader = BitConverter.ToUInt16(new[] {data[2], data[1]}, 0);
            var isProtectedMessage = (responseHeader & MessageSpec.HeaderProtectedMessageFieldMask) != 0;
            var expectedLength = responseHeader & MessageSpec.HeaderPayloadLengthFieldMask;

            // Uses the same overhead as FindAllResponses: an 11-byte unprotected frame must
            // announce length 4.
            if (expectedLength != data.Length - (isProtectedMessage ? 12 : 7))
                throw new ArgumentException(
                    $"Indicated {expectedLength} {data.Length} {isProtectedMessage} message length differes from actual bytes provided");

            var response = new GenericResponse
            {
                IsRfuFlagSet = (responseHeader & MessageSpec.HeaderRfuFieldMask) != 0,
                IsProtectedMessage = isProtectedMessage
            };
            
            if (isProtectedMessage)
            {
                // Six bytes fewer than the frame: STX and header before, CRC and ETX after.
                response.Payload = new byte[data.Length - 6];
                Array.Copy(data, 3, response.Payload, 0, response.Payload.Length);
            }
            else
            {
                response.ModuleId = data[4];
                response.CommandId = data[5];
                // The length field includes module and command id; e.g. length 4 gives 2 data
                // bytes starting at byte 6.
                response.Payload = new byte[expectedLength - 2];
                Array.Copy(data, 6, response.Payload, 0, response.Payload.Length);
            }

            // The CRC covers header through payload, leaving out STX, the CRC itself and ETX; it
            // is sent high byte first.
            var expectedCrc = Crc16.Compute(data, 1, data.Length - 4);
            var indicatedCrc = BitConverter.ToUInt16(new[] {data[data.Length - 2], data[data.Length - 3]}, 0);
            if (expectedCrc != indicatedCrc)
                throw new ArgumentException("Indicated message CRC differs from computed message CRC");

            // The same span the CRC covers.
            response.BackingData = new byte[data.Length - 4];
            Array.Copy(data, 1, response.BackingData, 0, response.BackingData.Length);
            return response;
        }
        
    }
}
