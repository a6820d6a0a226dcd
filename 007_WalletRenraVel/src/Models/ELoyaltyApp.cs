/*
 * Names the loyalty application: TokenCash as 0 and Tuki as 1.
 */
namespace WalletRenraVel.Models
{
    public enum ELoyaltyApp
    {
        TokenCash = 0,
        Tuki = 1

    }
}
