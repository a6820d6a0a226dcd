/*
 * Talks to the ERP's web workflows for customer data, then either stores what comes back or
 * returns it to the caller. GetCustomers walks a date range in one-day windows. It posts each
 * window, saves the returned customers through the repository for the chosen application, and logs
 * one summary. GetCustomerBalance and GetCustomerTransactions each post a single customer id and
 * map the reply. Every public method opens its own database context and log repository and logs
 * failures there. All of them rethrow except UpdateSettings, which only logs.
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
    public class CustomerService : ICustomerService
    {
        private readonly IDbContextFactory _dbContextFactory;

        /// <summary>
        /// Holds every configuration row; each method picks its own row by Id on every call (1 for
        /// customer sync, 5 for balance, 6 for transactions), supplying company, base URI, token
        /// and API version.
        /// </summary>
        private readonly IEnumerable<AxConfigModel> _settings;

        public CustomerService(IDbContextFactory contextFactory, IEnumerable<AxConfigModel> settings)
        {
            _dbContextFactory = contextFactory;
            _settings = settings;
        }

        /// <summary>
        /// Returns how many customers the ERP returned over the whole range, not how many were
        /// saved; the saved count appears only in the log event. Dates are parsed with the current
        /// culture and then marked as UTC without shifting the clock value.
        /// </summary>
        public int GetCustomers(string startDate, string endDate, EApplication application)
        {
            AxConfigModel settings = _settings.FirstOrDefault(x => x.Id == 1);
            
            DateTime desde = DateTime.SpecifyKind(DateTime.Parse(startDate), DateTimeKind.Utc);
            DateTime hasta = DateTime.SpecifyKind(DateTime.Parse(endDate), DateTimeKind.Utc);
            // One request object is reused for every window; only its two date fields change per
            // iteration, and imagen is always sent as true.
            var requestData = new PAGetCustomersRequestBody { compannia = settings.Compannia, imagen = true };
            int records = 0, records2 = 0;

            using (SqlDbContext context = _dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);
                try
                {
                    ICustomerRepository customerRepository = new CustomerRepository(context);
                    using (HttpServiceAgent web = new HttpServiceAgent(settings.BaseUri))
                    {
                        // The sig query parameter depends on the global environment; anything
                        // other than Production or QA gets the development value.
                        string sig = (GlobalSettings.Environment == EEnvironment.Production) ? "<GET_CUSTOMERS_PRODUCTION_SIG>" : GlobalSettings.Environment == EEnvironment.QA ? "<GET_CUSTOMERS_QA_SIG>" : "<GET_CUSTOMERS_DEVELOPMENT_SIG>";

                        web.TimeOut = 5;
                        // Query parameters are set once on the agent and reused by every post in
                        // the loop below; the sp value is already percent-encoded.
                        web
                            .SetParameter("api-version", settings.ApiVersion)
                            .SetParameter("sp", "%2Ftriggers%2Fmanual%2Frun")
                            .SetParameter("sv", "1.0")
                            .SetParameter("sig", sig);

                        TimeSpan timeSpan = TimeSpan.FromHours(24);
                        // The first window ends 24 hours after the start or at the end date,
                        // whichever is earlier. Example: a 60-hour range is requested as [0h,
                        // 24h], [24h+1s, 48h], [48h+1s, 60h]. After the third window desde becomes
                        // 60h+1s, which is not before hasta, so the loop stops.
                        DateTime sub = new DateTime(Math.Min(desde.Add(timeSpan).Ticks, hasta.Ticks));
                        // A do-while always sends at least one request, so equal start and end
                        // dates still fetch one window.
                        do {
                            // The Z in the format string is a literal character, so both bounds
                            // are written as the held clock value followed by Z, whatever the
                            // DateTime kind.
                            requestData.desdeFecha = desde.ToString("yyyy-MM-ddTHH:mm:ssZ");
                            requestData.hastaFecha = sub.ToString("yyyy-MM-ddTHH:mm:ssZ");
                            HttpResult response = web.Post("GetCustomers/" + settings.Token, requestData);
                            // A non-success HTTP result, or an error field in the body, throws and
                            // skips the remaining windows and the success log; the catch below
                            // logs and rethrows it.
                            if (!response.Successful)
                            {
                                throw new InvalidOperationException(string.Join(" ", "[response error]", response.Content).Trim());
                            }

                            PACustomersResponse result = JsonConvert.DeserializeObject<PACustomersResponse>(response.Content);
                            if (result.error != null)
                            {
                                throw new InvalidOperationException(string.Join(" ", "[response error]", result.error).Trim());
                            }

                            // records counts every customer returned, while records2 adds what the
                            // repository reports as saved, so the two can differ. An application
                            // value outside the two cases is counted but never saved.
                            if (result.data.Count() > 0)
                            {
                                records += result.data.Count();
                                switch (application)
                                {
                                    case EApplication.NSHoteles:
                                        records2 += customerRepository.SaveNSHoteles(result.data);
                                        break;
                                    case EApplication.SoftRestaurant:
                                        records2+= customerRepository.SaveSoftRestaurant(result.data);
                                        break;
                                }                                
                            }

                            // The next window starts one second after the previous end, because
                            // bounds are sent with second precision; consecutive windows therefore
                            // never share their boundary second, and no window runs past hasta.
                            desde = sub.AddSeconds(1);
                            sub = new DateTime(Math.Min(sub.Add(timeSpan).Ticks, hasta.Ticks));
                        } while (desde < hasta);                        
                    }
                    // Reached only after every window succeeded. The message shows saved/fetched
                    // counts, and the saved count is also passed as the event's numeric value.
                    logRepository.SaveEvent(EServiceType.GetCustomers, string.Format("La consulta de {0}/{1} clientes se realizó con éxito.", records2, records), records2);
                }
                catch (Exception ex)
                {
                    // The failure is logged through the same context and then rethrown to the
                    // caller.
                    logRepository.SaveError(EServiceType.GetCustomers, "Se detectó un problema al consultar clientes.", ex);
                    throw ex;
                }
            }

            return records;
        }

        /// <summary>
        /// Posts one customer id to the balance workflow and maps credit limit, balance and
        /// available balance into a result marked successful. The database is touched only to log
        /// an error.
        /// </summary>
        public CustomerBalanceResponse GetCustomerBalance(string customerId)
        {
            AxConfigModel settings = _settings.FirstOrDefault(x => x.Id == 5);
            var requestData = new PACustomerRequestBody { compannia = settings.Compannia, cliente = customerId };
            CustomerBalanceResponse result;

            using (SqlDbContext context = _dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);
                try
                {
                    using (HttpServiceAgent web = new HttpServiceAgent(settings.BaseUri))
                    {
                        string sig = (GlobalSettings.Environment == EEnvironment.Production) ? "<BALANCE_PRODUCTION_SIG>" : GlobalSettings.Environment == EEnvironment.QA ? "<BALANCE_QA_SIG>" : "<BALANCE_DEVELOPMENT_SIG>";

                        web.TimeOut = 5;
                        web
                            .SetParameter("api-version", settings.ApiVersion)
                            .SetParameter("sp", "%2Ftriggers%2Fmanual%2Frun")
                            .SetParameter("sv", "1.0")
                            .SetParameter("sig", sig);

                        HttpResult response = web.Post("Saldo/" + settings.Token, requestData);
                        if (!response.Successful)
                        {
                            throw new InvalidOperationException(string.Join(" ", "[response error]", response.Content).Trim());
                        }

                        PACreditResponse data = JsonConvert.DeserializeObject<PACreditResponse>(response.Content);
                        if (data.error != null)
                        {
                            throw new InvalidOperationException(string.Join(" ", "[response error]", data.error).Trim());
                        }

                        result = new CustomerBalanceResponse
                        {
                            Successful = true,
                            CreditLimit = data.limiteCredito,
                            Balance = data.saldo,
                            AvailableBalance = data.saldoDisponible
                        };

                    }
                }
                catch (Exception ex)
                {
                    logRepository.SaveError(EServiceType.GetCustomerBalance, "Se detectó un problema al consultar saldo de cliente " + customerId + ".", ex);
                    throw ex;
                }
            }

            return result;
        }

        /// <summary>
        /// Succeeds only when the customer has no sales lines in the entregado state. Otherwise the
        /// result carries a message listing those order numbers, Successful is left as constructed,
        /// and the balance is never requested.
        /// </summary>
        public CustomerTransactionsResponse GetCustomerTransactions(string customerId)
        {
            AxConfigModel settings = _settings.FirstOrDefault(x => x.Id == 6);
            var requestData = new PACustomerRequestBody { compannia = settings.Compannia, cliente = customerId };
            var result = new CustomerTransactionsResponse();

            using (SqlDbContext context = _dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);
                try
                {
                    ICustomerRepository customerRepository = new CustomerRepository(context);
                    using (HttpServiceAgent web = new HttpServiceAgent(settings.BaseUri))
                    {
                        string sig = (GlobalSettings.Environment == EEnvironment.Production) ? "<TRANSACTIONS_PRODUCTION_SIG>" : GlobalSettings.Environment == EEnvironment.QA ? "<TRANSACTIONS_QA_SIG>" : "<TRANSACTIONS_DEVELOPMENT_SIG>";

                        web.TimeOut = 5;
                        web
                            .SetParameter("api-version", settings.ApiVersion)
                            .SetParameter("sp", "%2Ftriggers%2Fmanual%2Frun")
                            .SetParameter("sv", "1.0")
                            .SetParameter("sig", sig);

                        HttpResult response = web.Post("Transacciones/" + settings.Token, requestData);
                        if (!response.Successful)
                        {
                            throw new InvalidOperationException(string.Join(" ", "[response error]", response.Content).Trim());
                        }

                        PATransactionsResponse data = JsonConvert.DeserializeObject<PATransactionsResponse>(response.Content);
                        if (data.error != null)
                        {
                            throw new InvalidOperationException(string.Join(" ", "[response error]", data.error).Trim());
                        }

                        ICollection<string> transactions = new List<string>();
                        DateTime minDate = DateTime.MaxValue, maxDate = DateTime.MinValue;

                        // Only lines whose estado equals entregado exactly (case-sensitive) are
                        // collected; their order numbers are trimmed and their dates parsed.
                        foreach (PATransactionLine item in data.ventas)
                        {
                            if (item.estado == "entregado")
                            {
                                transactions.Add(item.ordenVenta.Trim());
                                DateTime date = DateTime.Parse(item.fecha);
                                if (date < minDate) { minDate = date; }
                                if (date > maxDate) { maxDate = date; }
                            }
                        }

                        if (transactions.Any())
                        {
                            // Example: delivered orders OV1 and OV2 give a message ending in
                            // "órdenes de venta: OV1, OV2.".
                            string sales = string.Join(", ", transactions);
                            result.Message = string.Format("Por favor emita la factura en Dynamics AX de las siguientes órdenes de venta: {0}.", sales);
                            // Returning here disposes the context and skips the balance lookup
                            // below.
                            return result;
                        }
                        result.Successful = true;
                    }
                }
                catch (Exception ex)
                {
                    logRepository.SaveError(EServiceType.GetCustomerTransactions, "Se detectó un problema al consultar transacciones de cliente " + customerId + ".", ex);
                    throw ex;
                }
            }

            // Runs after the using block, so GetCustomerBalance opens its own context and logs its
            // own failures, which then propagate from here. Only Balance is copied, not the credit
            // limit or available balance.
            CustomerBalanceResponse balanceResult = GetCustomerBalance(customerId);
            result.Balance = balanceResult.Balance;

            return result;
        }

        /// <summary>
        /// Delegates to the log repository's Update for the given application. Errors are logged
        /// under the GetCustomers service type and not rethrown, so the caller sees no failure.
        /// </summary>
        public void UpdateSettings(EApplication application)
        {
            using (SqlDbContext context = _dbContextFactory.CreateDbContext())
            {
                ILogRepository logRepository = new LogRepository(context);

                try
                {
                    logRepository.Update(application);
                }
                catch (Exception ex)
                {
                    logRepository.SaveError(EServiceType.GetCustomers, "Ocurrió un error al actualizar configuración.", ex);
                }
            }
        }
    }
}
