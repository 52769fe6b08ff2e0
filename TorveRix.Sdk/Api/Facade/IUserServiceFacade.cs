using TorveRix.Sdk.Api.User.Dto;
using System.Threading.Tasks;

namespace TorveRix.Sdk.Api.Facade
{
    /// <summary>
    /// Interface describing methods of the User Service
    /// </summary>
    public interface IUserServiceFacade
    {
        /// <summary>
        /// Get merchant's user profile.
        /// </summary>
        /// <exception cref="Exception.ForbiddenException">If token does not allow to see this information.</exception>
        /// <returns>Task with the user profile object.</returns>
        /// <returns>MerchantProfile dto object with whole profile. Returns without VatRates</returns>
        Task<MerchantProfile> GetMerchantProfileAsync();

        /// <summary>
        /// Profile of an authenticated user of the authenticated merchant. 
        /// </summary>
        /// <returns>PersonalProfile dto object with whole personal profile</returns>
        Task<PersonalProfile> GetPersonalProfileAsync();

        /// <summary>
        /// Get profile details of a user. 
        /// <para>The method may take parameters of what should be included in response.</para>
        /// </summary>
        /// <returns>Profile dto object with a full profile</returns>
        Task<Profile> GetProfileAsync();

        /// <summary>
        /// Get profile details of a user. 
        /// <para>The method may take parameters of what should be included in response.</para>
        /// </summary>
        /// <param name="include">A flag enum with enabled parameters to include in rersponse.</param>
        /// <returns>A <see cref="Profile"/> object with requested data.</returns>
        Task<Profile> GetProfileAsync(GetProfileInclude include);
    }
}
