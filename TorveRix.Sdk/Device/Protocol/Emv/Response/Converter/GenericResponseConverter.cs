/*
 * Base for typed response converters. ConvertTo copies the header fields and clones BackingData
 * and Payload into a new T. It then calls the subclass's ParsePayload to validate the reply and
 * fill its own fields. The result therefore shares no arrays with the input. A null response,
 * BackingData or Payload throws ArgumentNullException.
 */
using System;

namespace TorveRix.Sdk.Device.Protocol.Emv.Response.Converter
{
    internal abstract class GenericResponseConverter<T> where T : GenericResponse, new()
    {
        public T ConvertTo(GenericResponse response)
        {
            if (response?.BackingData == null || response.Payload == null)
                throw new ArgumentNullException(nameof(response));

            var parsedResponse = new T
            {
                BackingData = (byte[]) response.BackingData.Clone(),
                CommandId = response.CommandId,
                IsProtectedMessage = response.IsProtectedMessage,
                IsRfuFlagSet = response.IsRfuFlagSet,
                ModuleId = response.ModuleId,
                SequenceId = response.SequenceId,
                Payload = (byte[]) response.Payload.Clone()
            };

            ParsePayload(parsedResponse);

            return parsedResponse;
        }

        protected abstract void ParsePayload(T response);
    }
}
