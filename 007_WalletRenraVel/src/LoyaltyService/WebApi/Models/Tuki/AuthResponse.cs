/*
 * Response shapes for a points-loyalty service. Every envelope derives from TukiResponse, which
 * carries a success code and a message, and adds either a flat field (points, token) or a data
 * object holding the payload. All members are public auto-properties with lowercase names, so a
 * JSON deserializer that matches by name can fill them. Nothing here validates or computes values.
 */
namespace LoyaltyService.WebApi.Models.Tuki
{
    /// <summary>
    /// Envelope whose payload is a single points figure at the top level rather than under data.
    /// </summary>
    public class AfiliateUserResponse : TukiResponse
    {
        public int points
        {
            get;
            set;
        }
    }
    public class CommerceInfoResponse : TukiResponse
    {
        public CommerceInfo data
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload of CommerceInfoResponse: commerce and branch identifiers and names plus the squema
    /// fields, each kept exactly as received.
    /// </summary>
    public class CommerceInfo
    {
        public int idCommerce
        {
            get;
            set;
        }
        public int idBranch
        {
            get;
            set;
        }
        public string commerceName
        {
            get;
            set;
        }
        public string branchName
        {
            get;
            set;
        }
        public string loyaltyName
        {
            get;
            set;
        }
        public int squema
        {
            get;
            set;
        }
        public int squemaValue
        {
            get;
            set;
        }
        public string squemaDes
        {
            get;
            set;
        }
        public string squemaValueDes
        {
            get;
            set;
        }
    }

    public class PointsResponse : TukiResponse
    {
        public TukiPoints data
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One entry of PreApprovedPayData.items. The ids are integers except idUser, which is a
    /// string.
    /// </summary>
    public class item
    {
        public int id
        {
            get;
            set;
        }
        public int idReward
        {
            get;
            set;
        }
        public int idPrePay
        {
            get;
            set;
        }
        public string idUser
        {
            get;
            set;
        }
        public string name
        {
            get;
            set;
        }
        public string description
        {
            get;
            set;
        }
        public int points
        {
            get;
            set;
        }
        public string folio
        {
            get;
            set;
        }
        public string table
        {
            get;
            set;
        }
        public string sku
        {
            get;
            set;
        }
        public string image
        {
            get;
            set;
        }
    }
    public class PreApprovedPayResponse : TukiResponse
    {
        public PreApprovedPayData data
        {
            get;
            set;
        }
    }

    /// <summary>
    /// items has no initializer, so it stays null unless something sets it.
    /// </summary>
    public class PreApprovedPayData
    {
        public System.Collections.Generic.List<item> items
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Envelope carrying a token string at the top level.
    /// </summary>
    public class TokenResponse : TukiResponse
    {
        public string token
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Payload of PointsResponse, holding the two point counts addPoints and currentPoints.
    /// </summary>
    public class TukiPoints
    {
        public int addPoints
        {
            get;
            set;
        }
        public int currentPoints
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Base envelope for every response here; success is an int rather than a bool.
    /// </summary>
    public class TukiResponse
    {
        public int success
        {
            get;
            set;
        }
        public string message
        {
            get;
            set;
        }
    }
}
