/*
 * Converts signup flow JSON objects into public SignupFlow values, one element at a time.
 */
using System.Collections.Generic;
using System.Linq;
using TorveRix.Sdk.Api.User.Dto;
using TorveRix.Sdk.Api.User.Json;

namespace TorveRix.Sdk.Api.User.Mapper
{
    class SignupFlowResponseMapper : ISignupFlowResponseMapper
    {
        public List<SignupFlow> FromListSignupFlowResponse(List<SignupFlowResponse> response)
        {
            // A null list gives null. Otherwise order and count are kept, and null elements stay
            // null because the single-item method returns null for them.
            return response?.Select(FromSignupFlowResponse).ToList();
        }

        public SignupFlow FromSignupFlowResponse(SignupFlowResponse response)
        {
            if (response == null)
                return null;

            return new SignupFlow
            {
                Id = response.Id,
                Name = response.Name,
                State = response.State
            };
        }
    }
}
