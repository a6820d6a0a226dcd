/*
 * Reads the account and company identifiers and an optional sync email from the database into one
 * model; it returns null when there is no row or when any error occurs.
 */
using NLog;
using SRLicense.Models;
using System;
using System.Data.SqlClient;

namespace SRLicense
{
    public class DeliverySetting
    {
        static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The left join keeps the parametros3 row even without a matching SyncronizationControl
        /// row, and Email then comes back NULL; top 1 limits the result to a single row, picked
        /// without an ORDER BY.
        /// </summary>
        private static readonly string AccountSettingQuery = @"select top 1 p.accountid AccountId,p.companyid CompanyId,sc.Email 
        from parametros3 p left join SyncronizationControl sc on sc.CompanyId = p.companyid and sc.AccountId = p.accountid";
        public static AccountSettingModel GetAccountSetting(string connectionString)
        {
            try
            {
                AccountSettingModel model = null;
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand(AccountSettingQuery, connection))
                    {
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows)
                                model = new AccountSettingModel();

                            // Ids are read as strings and parsed to Guid; a non-GUID value throws,
                            // and the catch below logs it and returns null, discarding the partly
                            // filled model.
                            while (reader.Read())
                            {
                                model.AccountId = Guid.Parse(reader.GetString(0));
                                model.CompanyId = Guid.Parse(reader.GetString(1));
                                model.Email = reader.IsDBNull(2) ? null : reader.GetString(2);
                            }
                        }
                    }
                }
                return model;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DeliverySetting.GetAccountSetting");
                return null;
            }
        }
    }
}
