/*
 * Four string properties with no logic, all null until set.
 */
using System.Web;

namespace WebServiceSRCM.Areas.ApiCuentas.Models
{
    public class Element
    {
        public string TableName { get; set; }
        public string PrimaryName { get; set; }
        public string EncryptedName { get; set; }
        public string DataTypeVal { get; set; }
    }
}
