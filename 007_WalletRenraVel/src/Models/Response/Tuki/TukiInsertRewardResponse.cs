/*
 * Models the reply to inserting a reward: the base TukiResponse fields plus a generated code and
 * the inserted reward, wrapped one level deep under reward.item.
 */
using LoyaltyService.WebApi.Models.Tuki;


namespace WalletRenraVel.Models.Response.Tuki
{
    /// <summary>
    /// Respuesta de TukiInsertReward
    /// </summary>
    public class TukiInsertRewardResponse : TukiResponse
    {
        /// <summary>
        /// Codigo generado
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// Informacion de la recompensa insertada
        /// </summary>
        public InsertRewardItem reward { get; set; }
    }

    public class InsertRewardItem
    {
        public TukiReward item { get; set; }
    }
}
