/*
 * Converts signup flow responses from the user API into Dto SignupFlow objects, either one at a
 * time or as a whole list.
 */
using TorveRix.Sdk.Api.User.Dto;
using System.Collections.Generic;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    internal interface ISignupFlowResponseMapper
    {
        List<SignupFlow> FromListSignupFlowResponse(List<SignupFlowResponse> response);
        SignupFlow FromSignupFlowResponse(SignupFlowResponse response);
    }
}
