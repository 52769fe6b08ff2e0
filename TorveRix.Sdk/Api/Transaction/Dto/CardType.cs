namespace TorveRix.Sdk.Api.Transaction.Dto
{
    /// <summary>
    /// Filled from API strings by ICardTypeMapper, which gives null for a null or unknown string,
    /// so a card type may be missing.
    /// </summary>
    public enum CardType
    {
        /// <summary>
        /// American Express
        /// </summary>
        Amex,

        /// <summary>
        /// Visa
        /// </summary>
        Visa,

        /// <summary>
        /// Visa V-Pay
        /// </summary>
        VisaVPay,

        /// <summary>
        /// Visa Electron
        /// </summary>
        VisaElectron,

        /// <summary>
        /// Maestro
        /// </summary>
        Maestro,
        
        /// <summary>
        /// Mastercard
        /// </summary>
        Mastercard,
        
        /// <summary>
        /// ELV
        /// </summary>
        Elv,

        /// <summary>
        /// Jcb
        /// </summary>
        Jcb,

        /// <summary>
        /// Diners
        /// </summary>
        Diners,

        /// <summary>
        /// Discover
        /// </summary>
        Discover,

        /// <summary>
        /// Elo
        /// </summary>
        Elo
    }
}
