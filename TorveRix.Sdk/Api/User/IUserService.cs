using System.Threading.Tasks;
using TorveRix.Sdk.Api.User.Dto;

namespace TorveRix.Sdk.Api.User
{
    /// <summary>
    /// Interface of the user service in the TorveRix API.
    /// The representation of the User in the API.
    /// <para>
    /// Description from API documentation:
    /// </para>
    /// <para>
    /// Every user in TorveRix is a business user. They may have different roles; for example Admin.
    /// The same person could log in in more than one TorveRix business account.
    /// Then that person will have one username and password to remember,
    /// but different user profiles depending on which account he entered.
    /// </para>
    /// <para>
    /// The API key will determine the user level access of the API calls.
    /// The same token is going to be able to retrieve different scope depending on the user level.
    /// (Merchant, Agent, Admin)
    /// </para>
    /// </summary>
    internal interface IUserService
    {
        /// <summary>
        /// Get merchant's personal user profile.
        /// </summary>
        /// <exception cref="Exception.ForbiddenException">If token does not allow to see this information.</exception>
        /// <returns>Task with the user profile object.</returns>
        /// <returns>PersonalProfile dto object with whole personal profile.</returns>
        Task<PersonalProfile> GetPersonalProfileAsync();

        /// <summary>
        /// Get merchant's user profile.
        /// </summary>
        /// <exception cref="Exception.ForbiddenException">If token does not allow to see this information.</exception>
        /// <returns>Task with the user profile object.</returns>
        /// <returns>MerchantProfile dto object with whole profile. Returns without VatRates</returns>
        Task<MerchantProfile> GetMerchantProfileAsync();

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
