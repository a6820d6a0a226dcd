/*
 * Models the reward list reply by adding a rewards array to TukiResponse; each TukiReward has an
 * id, name, description, image, sku and points, and points arrive as a string.
 */
using LoyaltyService.WebApi.Models.Tuki;

using System.Collections.Generic;

namespace WalletRenraVel.Models.Response.Tuki
{
    public class TukiRewardResponse : TukiResponse
    {
        public List<TukiReward> rewards { get; set; }
    }
    public class TukiReward
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string image { get; set; }
        public string points { get; set; }
        public string sku { get; set; }
    }
}
