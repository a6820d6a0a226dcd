/*
 * Exposes the library's operations to host point-of-sale applications as plain calls that return
 * booleans or response objects instead of throwing. SetInitConfiguration must run first: it picks
 * the database section for the chosen application, loads the settings and discards any services
 * built earlier. The four service properties then create their service lazily from that factory
 * and settings, so each service is built once per initialization and reused. Most public methods
 * delegate to one service, log any exception and turn it into false or a response carrying the
 * error message; SetSaleOrderPendingWithFolio and GetAllPendingSaleOrders rethrow after logging
 * instead.
 */
using AxInterface.Core;
using AxInterface.Data;
using AxInterface.Domain;
using AxInterface.Domain.Contracts;
using AxInterface.Domain.Repositories;
using AxInterface.Domain.Services;
using AxInterface.Models;
using AxInterface.Utilities;
using System;
using System.Collections.Generic;

namespace AxInterface
{
    /// <summary>
    /// Proxy class for Ax Service. This is a facade class that most
    /// .NET applications outside of the library should need.
    /// </summary>
    public class AxProxy : IAxProxy
    {
        /// <summary>
        /// Created once in the constructor and used only in catch blocks to record a failure before
        /// it is converted or rethrown.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Set by SetInitConfiguration and handed to every service built afterwards; it stays null
        /// until that method has run, so a service requested earlier would receive a null factory.
        /// </summary>
        private IDbContextFactory _dbContextFactory;

        /// <summary>
        /// Backing fields for the lazily built services; SetInitConfiguration resets them to null
        /// so the next access rebuilds them with the new factory and settings.
        /// </summary>
        private ICustomerService _customerService;
        private IProductService _productService;
        private IPaymentService _paymentService;
        private ISaleService _saleService;
        

        public AxProxy()
        {
            _logger = new NullLogger("Logs");
        }

        /// <summary>
        /// Holds the current application in use
        /// </summary>
        public EApplication Application { get; private set; }

        /// <summary>
        /// Holds the application's settings in use
        /// </summary>
        public IEnumerable<AxConfigModel> Settings { get; private set; }

        /// <summary>
        /// The null-coalescing assignment builds the service on first access and returns the cached
        /// instance afterwards, capturing the factory and Settings current at that moment.
        /// </summary>
        public ICustomerService CustomerService
        {
            get { return _customerService ?? (_customerService = new CustomerService(_dbContextFactory, Settings)); }
        }

        public IProductService ProductService
        {
            get { return _productService ?? (_productService = new ProductService(_dbContextFactory, Settings)); }
        }

        public IPaymentService PaymentService
        {
            get { return _paymentService ?? (_paymentService = new PaymentService(_dbContextFactory, Settings)); }
        }

        public ISaleService SaleService
        {
            get { return _saleService ?? (_saleService = new SaleService(_dbContextFactory, Settings)); }
        }
        
        /// <summary>
        /// Initialization method which should be called first
        /// before calling any other method.
        /// </summary>
        /// <param name="application">The application in use</param>
        /// <param name="iniPath">The parameter file path</param>
        public void SetInitConfiguration(int application, string iniPath)
        {
            // The integer is cast without a range check; a value that is not a defined member
            // passes through and matches no case of the switch below.
            Application = (EApplication)application;
            // Services are cleared before the factory changes, so none keeps a factory or settings
            // from an earlier initialization.
            _customerService = null;
            _productService = null;
            _paymentService = null;
            _saleService = null;
            // Each application reads its connection from a different section of the parameter
            // file. Any other value leaves the factory from a previous call in place; on a first
            // call it stays null and CreateDbContext below throws a NullReferenceException.
            switch (Application)
            {
                case EApplication.NSHoteles:
                    _dbContextFactory = new DbContextFactory(iniPath, "DBSERVIDOR");
                    break;
                case EApplication.SoftRestaurant:
                    _dbContextFactory = new DbContextFactory(iniPath, "DBSOFTRESTAURANT");
                    break;
            }


            // Settings are read once here and shared by every service created later through the
            // properties; the context is disposed as soon as they are loaded.
            using (SqlDbContext ctx = _dbContextFactory.CreateDbContext())
            {
                ISettingsRepository repository = new SettingsRepository(ctx);
                Settings = repository.Get();
            }
        }

        /// <summary>
        /// Tests connectivity between this library and Ax. Mostly used for testing purposes.
        /// </summary>
        public bool ValidateConnection()
        {
            try
            {
                // Uses one fixed value for both start and end, then updates settings; the check
                // passes only if both calls complete, and an exception from either yields false.
                CustomerService.GetCustomers("2000-01-01T00:00:00", "2000-01-01T00:00:00", Application);
                CustomerService.UpdateSettings(Application);
                return true;
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                return false;
            }
        }

        /// <summary>
        /// Gets new updated customers from Ax starting from the given values.
        /// These customers are then stored in the local database.
        /// </summary>
        /// <param name="startDate">Date from </param>
        /// <param name="endDate">Date to</param>
        public bool GetClients(string startDate, string endDate)
        {
            // Failures are logged and reported only as false, so the caller learns that the
            // download failed but not why.
            try
            {
                CustomerService.GetCustomers(startDate, endDate, Application);
                return true;
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                return false;
            }
        }

        /// <summary>
        /// Gets new updated products from Ax starting from the given values.
        /// These products are then stored in the local database.
        /// </summary>
        /// <param name="startDate">Date from </param>
        /// <param name="endDate">Date to</param>
        public bool GetProducts(string startDate, string endDate)
        {
            try
            {
                ProductService.GetProducts(startDate, endDate, Application);
                return true;
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                return false;
            }
        }

        /// <summary>
        /// Creates an cash payment for customer's advance
        /// </summary>
        /// <param name="paymentId">The internal payment record id</param>
        public ServiceResponse CreateAdvancePayment(int paymentId)
        {
            try
            {
                // One CreatePayment entry point serves advance, terminal and tip payments; the
                // service type selects the kind, and the id is a payment record id here but an
                // order id for tips.
                return PaymentService.CreatePayment(EServiceType.AdvancePayment, paymentId);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                // Callers always get a response object: on failure its Message is taken from
                // fail.GetInnermost().
                return new ServiceResponse { Message = fail.GetInnermost().Message };
            }
        }

        /// <summary>
        /// Creates a sale order 
        /// </summary>
        /// <param name="orderId">The internal order record id</param>
        public ServiceResponse CreateSaleOrder(int orderId)
        {
            ServiceResponse response = null;
            string jsonBody = null;
            try
            {
                // Passes folio 0, the only difference from CreateSaleOrderWithFolio. jsonBody is
                // an out argument and so is passed by reference, meaning any body the service
                // wrote before throwing is still seen by the catch block.
                response = SaleService.CreateSaleOrder(orderId, Application, 0, out jsonBody);
                // For the hotel application, a sale the service marks Proceed is followed by a tip
                // payment for the same order id; other applications get the sale response
                // unchanged.
                if (Application == EApplication.NSHoteles && response.Proceed)
                {
                    bool hasCharge = response.Completed;
                    // The tip payment's response replaces the sale response, so the caller sees
                    // the tip's fields rather than the sale's.
                    response = PaymentService.CreatePayment(EServiceType.TipPayment, orderId); // Generates a new payment (if tip was assigned)
                    // Completed is ORed with the sale's flag: a completed sale with an uncompleted
                    // tip (true | false) still reports Completed as true.
                    response.Completed |= hasCharge;
                }
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                // RequestBody keeps the serialized body when the service produced one before
                // failing; otherwise it stays null.
                response = new ServiceResponse { RequestBody = jsonBody, Message = fail.GetInnermost().Message };
            }

            return response;
        }

        /// <summary>
        /// Identical to CreateSaleOrder except that the caller's folio goes to the sale service
        /// instead of 0, with the same tip step for the hotel application.
        /// </summary>
        public ServiceResponse CreateSaleOrderWithFolio(int orderId, int folio)
        {
            ServiceResponse response = null;
            string jsonBody = null;
            try
            {
                response = SaleService.CreateSaleOrder(orderId, Application, folio, out jsonBody);
                if (Application == EApplication.NSHoteles && response.Proceed)
                {
                    bool hasCharge = response.Completed;
                    response = PaymentService.CreatePayment(EServiceType.TipPayment, orderId); // Generates a new payment (if tip was assigned)
                    response.Completed |= hasCharge;
                }
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                response = new ServiceResponse { RequestBody = jsonBody, Message = fail.GetInnermost().Message };
            }

            return response;
        }

        /// <summary>
        /// Sets Payment State as "Pended"
        /// </summary>
        /// <param name="orderId">The internal order record id</param>
        public void SetSaleOrderPending(int orderId)
        {
            // Errors are logged and swallowed, so the caller gets no sign that marking the order
            // pending failed.
            try
            {
                SaleService.SetSaleOrderPending(orderId, Application);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);                
            }
        }
        public void SetSaleOrderPendingWithFolio(int folio)
        {
            try
            {
                // Unlike SetSaleOrderPending, this variant rethrows after logging, so the caller
                // must handle the failure.
                SaleService.SetSaleOrderPendingWithFolio(folio, Application);
            }
            catch (Exception e)
            {
                _logger.LogError(e, null);
                throw e;                
            }
        }

        /// <summary>
        /// Grava un cargo libre en la habitacion indicada en la orden
        /// </summary>
        /// <param name="orderId">The internal order record id</param>
        /// <param name="amount">Monto a cargar</param>
        public Boolean InsertCustomCharge(int orderId, decimal amount)
        {
            try
            {
                // Returns true only when InsertCustomCharge completes without throwing; the amount
                // is forwarded unchanged.
                SaleService.InsertCustomCharge(orderId, amount);
                return true;
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                return false;
            }
        }

        /// <summary>
        /// Gets the customer balance
        /// </summary>
        /// <param name="customerId">Customer id</param>
        /// <returns></returns>
        public CustomerBalanceResponse GetCustomerBalance(string customerId)
        {
            try
            {
                // Failures come back as a CustomerBalanceResponse whose Message holds the error,
                // so callers check Message rather than catch.
                return CustomerService.GetCustomerBalance(customerId);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                return new CustomerBalanceResponse { Message = fail.GetInnermost().Message };
            }
        }

        /// <summary>
        /// Same pattern as GetCustomerBalance: an error becomes a response object carrying the
        /// message, never an exception.
        /// </summary>
        public CustomerTransactionsResponse GetCustomerTransactions(string customerId)
        {
            try
            {
                return CustomerService.GetCustomerTransactions(customerId);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                return new CustomerTransactionsResponse { Message = fail.GetInnermost().Message };
            }
        }

        /// <summary>
        /// Terminal payments use the same CreatePayment entry point with the POSPayment type and a
        /// payment record id.
        /// </summary>
        public ServiceResponse CreatePOSPayment(int paymentId)
        {
            try
            {
                return PaymentService.CreatePayment(EServiceType.POSPayment, paymentId);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                return new ServiceResponse { Message = fail.GetInnermost().Message };
            }
        }

        /// <summary>
        /// Sends only the tip for an order; CreateSaleOrder makes this same call automatically for
        /// the hotel application after a sale that proceeds.
        /// </summary>
        public ServiceResponse CreateTipPayment(int orderId)
        {
            try
            {
                return PaymentService.CreatePayment(EServiceType.TipPayment, orderId);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                return new ServiceResponse { Message = fail.GetInnermost().Message };
            }
        }

        /// <summary>
        /// Takes the range as DateTime values, unlike the string dates of the download methods;
        /// failures are logged and then rethrown rather than converted.
        /// </summary>
        public IEnumerable<SalePendingResponse> GetAllPendingSaleOrders(DateTime fechaInicio, DateTime fechaFin)
        {
            try
            {
                return SaleService.GetAllPendingSaleOrders(Application, fechaInicio, fechaFin);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                throw fail;
            }
        }
    }
}
