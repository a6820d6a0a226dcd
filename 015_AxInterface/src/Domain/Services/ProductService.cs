/*
 * Pulls product catalog records from the ERP's workflow in one-day windows and stores them for the
 * chosen application, logging one summary event or the failure. It follows the customer sync:
 * query parameters are set once on an HTTP agent, each window is posted with its date bounds, and
 * each non-empty reply goes to the product repository. The configuration row with Id 2 is picked
 * once in the constructor, so every call uses the same company, URI, token and API version.
 */
using AxInterface.Core;
using AxInterface.Data;
using AxInterface.Domain.Contracts;
using AxInterface.Domain.Repositories;
using AxInterface.Models;
using AxInterface.WebConnection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxInterface.Domain.Services
{
    public class ProductService : IProductService
    {
        private readonly IDbContextFactory _dbContextFactory;

        /// <summary>
        /// The configuration row with Id 2, chosen once at construction and shared by every call.
        /// </summary>
        private readonly AxConfigModel _settings;

        public ProductService(IDbContextFactory contextFactory, IEnumerable<AxConfigModel> settings)
        {
            _dbContextFactory = contextFactory;
            _settings = settings.FirstOrDefault(x => x.Id == 2);
        }

        /// <summary>
        /// Returns the count of products the ERP returned across all windows; the count the
        /// repository reports as saved is only logged.
        /// </summary>
        public int GetProducts(string startDate, string endDate, EApplication application)
        {
            DateTime desde = DateTime.SpecifyKind(DateTime.Parse(startDate), DateTimeKind.Utc);
            DateTime hasta = DateTime.SpecifyKind(DateTime.Parse(endDate), DateTimeKind.Utc);
            // No image flag is sent here; only the two date fields change between windows.
            var requestData = new PACatalogRequestBody { compannia = _settings.Compannia };
            int records = 0, records2 = 0;

            using (SqlDbContext context = _dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);
                try
                {
                    IProductRepository productRepository = new ProductRepository(context);
                    using (HttpServiceAgent web = new HttpServiceAgent(_settings.BaseUri))
                    {
                        string sig = (GlobalSettings.Environment == EEnvironment.Production) ? "<GET_PRODUCTS_PRODUCTION_SIG>" : GlobalSettings.Environment == EEnvironment.QA ? "<GET_PRODUCTS_QA_SIG>" : "<GET_PRODUCTS_DEVELOPMENT_SIG>";

                        web.TimeOut = 5;
                        web
                            .SetParameter("api-version", _settings.ApiVersion)
                            .SetParameter("sp", "%2Ftriggers%2Fmanual%2Frun")
                            .SetParameter("sv", "1.0")
                            .SetParameter("sig", sig);

                        TimeSpan timeSpan = TimeSpan.FromHours(24);
                        // Example: a range ending 30 hours after its start gives [0h, 24h] and
                        // then [24h+1s, 30h]; the do-while ends once the next start passes hasta,
                        // and it always sends at least one request.
                        DateTime sub = new DateTime(Math.Min(desde.Add(timeSpan).Ticks, hasta.Ticks));
                        do {
                            requestData.desdeFecha = desde.ToString("yyyy-MM-ddTHH:mm:ssZ");
                            requestData.hastaFecha = sub.ToString("yyyy-MM-ddTHH:mm:ssZ");
                            // An HTTP failure, or an error in the body, throws and skips the
                            // remaining windows and the success log.
                            HttpResult response = web.Post("GetProducts/" + _settings.Token, requestData);
                            if (!response.Successful)
                            {
                                throw new InvalidOperationException(string.Join(" ", "[response error]", response.Content).Trim());
                            }

                            PAProductsResponse result = JsonConvert.DeserializeObject<PAProductsResponse>(response.Content);
                            if (result.error != null)
                            {
                                throw new InvalidOperationException(string.Join(" ", "[response error]", result.error).Trim());
                            }

                            // fetched and saved counts are kept apart; an application value
                            // outside the two cases is counted but not saved.
                            if (result.data.Count() > 0)
                            {
                                records += result.data.Count();
                                switch (application)
                                {
                                    case EApplication.NSHoteles:
                                        records2 += productRepository.SaveNSHoteles(result.data);
                                        break;
                                    case EApplication.SoftRestaurant:
                                        records2 += productRepository.SaveSoftRestaurant(result.data);
                                        break;
                                }
                            }

                            // The next window starts one second after the previous end, so
                            // consecutive windows never share their boundary second, and its end
                            // is capped at hasta.
                            desde = sub.AddSeconds(1);
                            sub = new DateTime(Math.Min(sub.Add(timeSpan).Ticks, hasta.Ticks));
                        } while (desde < hasta);
                    }

                    // Logged only after all windows succeed, with saved/fetched counts and the
                    // saved count as the numeric value.
                    logRepository.SaveEvent(EServiceType.GetProducts, string.Format("La consulta de {0}/{1} productos se realizó con éxito.", records2, records), records2);
                }
                catch (Exception ex)
                {
                    // Logged through the same context, then rethrown to the caller.
                    logRepository.SaveError(EServiceType.GetProducts, "Se detectó un problema al consultar productos.", ex);
                    throw ex;
                }

            }

            return records;
        }
    }
}
