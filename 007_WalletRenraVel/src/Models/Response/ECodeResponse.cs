/*
 * Defines reply status codes, numbered from 1, of which HandleMessage uses Warning.
 */
using LoyaltyService.WebApi.Models.Tuki;


namespace WalletRenraVel.Models.Response
{
    public enum ECodeResponse
    {
        Ok = 1,
        Warning = 2,
        Danger = 3
    }
}
