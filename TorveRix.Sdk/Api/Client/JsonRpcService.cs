/*
 * Builds JSON-RPC 2.0 envelopes of the form jsonrpc, id, method and params, where params is the
 * caller's request turned into a JObject with extra fields added. The authenticated variant adds
 * only accesstoken. The basic identity variant also adds location, device, app, host_app and
 * reader, taking each from its injected service and mapper, and only the reader step is
 * asynchronous. Each Populate method adds a fixed key with JObject.Add, which throws if the
 * request already has a property of that name. All of the injected services are set by Unity
 * through property injection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TorveRix.Sdk.Api.Authentication.OAuth;
using TorveRix.Sdk.Api.CardReader;
using TorveRix.Sdk.Api.TransactionGateway.Json.Base;
using TorveRix.Sdk.Api.TransactionGateway.Json.Command;
using TorveRix.Sdk.Api.TransactionGateway.Mapper;
using TorveRix.Sdk.Device.Protocol.Emv.Response;
using TorveRix.Sdk.Device.Reader;
using TorveRix.Sdk.Environment.ApplicationInformation;
using TorveRix.Sdk.Environment.DeviceInformation;
using TorveRix.Sdk.Environment.Geo;
using TorveRix.Sdk.Shared;
using Unity;

namespace TorveRix.Sdk.Api.Client
{
    internal class JsonRpcService : IJsonRpcService
    {
        /// <summary>
        /// Written as the jsonrpc field of every envelope.
        /// </summary>
        private const string JsonRpcVersion = "2.0";

        /// <summary>
        /// Property-injected by Unity; all of these stay null unless the instance is resolved from
        /// the container.
        /// </summary>
        [Unity.Dependency]
        public IGuidFacade GuidFacade { get; set; }

        [Unity.Dependency]
        public IGeoLocationService GeoLocationService { get; set; }
        
        [Unity.Dependency]
        public IGeoLocationRequestMapper GeoLocationMapper { get; set; }

        [Unity.Dependency]
        public IDeviceInformationService DeviceInformationService { get; set; }
        
        [Unity.Dependency]
        public IDeviceInformationRequestMapper DeviceInformationMapper { get; set; }

        [Unity.Dependency]
        public IApplicationInformationService ApplicationInformationService { get; set; }
        
        [Unity.Dependency]
        public IApplicationInformationRequestMapper ApplicationInformationMapper { get; set; }

        [Unity.Dependency]
        public ICardReaderInformationService CardReaderInformationService { get; set; }

        /// <inheritdoc />
        public async Task<object> GetJsonRpcBasicIdentityRequest (ICardReader cardReader, string method, 
                                                                                                      OAuthAccessToken oAuthAccessToken, 
                                                                                                      object request,
                                                                                                      List<CommandResponse> commandResponses = null)
        {
            // FromObject throws unless the request serializes to a JSON object, because the
            // identity fields are added as properties of that object.
            var jsonRpcRequestParams = JObject.FromObject(request);

            // Populate access token
            PopulateAccessToken(jsonRpcRequestParams, oAuthAccessToken);

            // Populate location
            PopulateLocation(jsonRpcRequestParams);

            // Populate the device information
            PopulateDeviceInformation(jsonRpcRequestParams);

            // Populate the application information
            PopulateApplicationInformation(jsonRpcRequestParams);

            // Populate the SDK application information
            PopulateSdkApplicationInformation(jsonRpcRequestParams);

            // Populate the device and battery information
            await PopulateCardReaderInformation(cardReader, jsonRpcRequestParams, commandResponses);

            // The params object now holds the caller's fields plus the six added keys.
            return GetJsonRpcRequest(method, oAuthAccessToken, jsonRpcRequestParams);
        }
        
        /// <inheritdoc />
        public object GetJsonRpcAuthenticatedRequest (string method, OAuthAccessToken oAuthAccessToken, object request)
        {
            // Same conversion as above, but only the access token is added.
            var jsonRpcRequestParams = JObject.FromObject(request);
            
            // Populate access token
            PopulateAccessToken(jsonRpcRequestParams, oAuthAccessToken);
            
            return GetJsonRpcRequest(method, oAuthAccessToken, jsonRpcRequestParams);
        }

        /// <inheritdoc />
        public object GetJsonRpcRequest(string method, OAuthAccessToken oAuthAccessToken, JObject requestParams)
        {
            // The id comes from GuidFacade.NewGuidString on each call, and @params escapes the C#
            // keyword so the field is named params.
            return new
            {
                jsonrpc = JsonRpcVersion,
                id = GuidFacade.NewGuidString(),
                method,
                @params = requestParams
            };
        }

        /// <param name="request">The request to populate</param>
        /// <param name="oAuthAccessToken">The OAuth access token</param>
        private void PopulateAccessToken(JObject request, OAuthAccessToken oAuthAccessToken) {
            // The token travels inside params as accesstoken in addition to any HTTP header.
            request.Add("accesstoken", oAuthAccessToken.AccessToken);
        }
        
        /// <param name="request">The request to populate</param>
        private void PopulateLocation(JObject request) {
            var geoLocation = GeoLocationService.GetGeoLocation();
            var location = GeoLocationMapper.FromGeoLocation(geoLocation);
            // The mapped location becomes a nested object under location.
            request.Add("location",JObject.FromObject(location));
        }
        
        /// <param name="request">The request to populate</param>
        private void PopulateDeviceInformation(JObject request) {
            var deviceInformation = DeviceInformationService.GetDeviceInformation();
            var deviceInformationRqt = DeviceInformationMapper.FromDeviceInformation(deviceInformation);
            request.Add("device", JObject.FromObject(deviceInformationRqt));
        }

        /// <param name="request">The request to populate</param>
        private void PopulateSdkApplicationInformation(JObject request)
        {
            var sdkApplicationInformation = ApplicationInformationService.GetSdkApplicationInformation();
            var sdkApplicationInformationRqt = ApplicationInformationMapper.FromSdkApplicationInformation(sdkApplicationInformation);
            // The SDK's own information goes under host_app, while the host application's goes
            // under app.
            request.Add("host_app", JObject.FromObject(sdkApplicationInformationRqt));
        }

        /// <param name="request">The request to populate</param>
        private void PopulateApplicationInformation(JObject request)
        {
            var applicationInformation = ApplicationInformationService.GetApplicationInformation();
            var applicationInformationRqt = ApplicationInformationMapper.FromApplicationInformation(applicationInformation);
            // The mapped application information becomes a nested object under app.
            request.Add("app", JObject.FromObject(applicationInformationRqt));
        }

        /// <param name="cardReader">The card reader</param>
        /// <param name="request">The request to populate</param>
        /// <param name="commandResponses">Any command responses</param>
        private async Task PopulateCardReaderInformation(ICardReader cardReader, JObject request, List<CommandResponse> commandResponses = null)
        {
            // Asks the reader for fresh device info, so building each identity request involves a
            // round trip to the reader.
            var cardReaderInformation = await CardReaderInformationService.GetAsync(cardReader);            
            var readerObject = JObject.FromObject(cardReaderInformation);

            // A null list makes the comparison false, just like an empty one, so responses is
            // added only when at least one command response exists.
            if (commandResponses?.Count > 0)
                readerObject.Add("responses", JToken.FromObject(commandResponses));

            // The responses, when present, sit inside the reader object rather than at the top of
            // params.
            request.Add("reader", readerObject);
        }
    }
}
