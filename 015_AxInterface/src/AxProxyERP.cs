/*
 * Exposes the ERP sale flow to host applications, where every sale, cancellation and pending call
 * carries an idturno value and often a folio. SetInitConfiguration must run first: it chooses the
 * database section for the application, loads the ERP settings and clears the cached services. The
 * SaleService property then builds a SaleServiceERP lazily from that factory and settings. Sale
 * and cancellation calls turn exceptions into a ServiceResponse with the error message, the
 * order-based pending setters log and swallow errors, and the folio-based setters and the pending
 * query rethrow after logging. It can also add or remove the program in the current user's Windows
 * startup list.
 */
using AxInterface.Core;
using AxInterface.Data;
using AxInterface.Domain;
using AxInterface.Domain.Contracts;
using AxInterface.Domain.Repositories;
using AxInterface.Domain.Services;
using AxInterface.Models;
using AxInterface.Utilities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace AxInterface
{
    /// <summary>
    /// Proxy class for Ax Service. This is a facade class that most
    /// .NET applications outside of the library should need.
    /// </summary>
    public class AxProxyERP : IAxProxyERP
    {
        private readonly ILogger _logger;
        private IDbContextFactory _dbContextFactory;

        private ICustomerService _customerService;
        private IProductService _productService;
        private IPaymentService _paymentService;
        private ISaleServiceERP _saleService;

        /// <summary>
        /// Only the logger is created here; nothing works until SetInitConfiguration supplies the
        /// factory and settings.
        /// </summary>
        public AxProxyERP()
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
        public IEnumerable<ERPConfigModel> Settings { get; private set; }

        public ISaleServiceERP SaleService
        {
            // Built on first access with the factory and settings current at that moment, then
            // reused; initialization resets the field so a new configuration takes effect.
            get { return _saleService ?? (_saleService = new SaleServiceERP(_dbContextFactory, Settings)); }
        }
        

        /// <summary>
        /// Initialization method which should be called first
        /// before calling any other method.
        /// </summary>
        /// <param name="application">The application in use</param>
        /// <param name="iniPath">The parameter file path</param>
        public void SetInitConfiguration(int application, string iniPath)
        {
            Application = (EApplication)application;
            _customerService = null;
            _productService = null;
            _paymentService = null;
            _saleService = null;
            // Same selection as AxProxy: each application reads a different section of the
            // parameter file, and any other value leaves the previous factory in place, or null on
            // a first call.
            switch (Application)
            {
                case EApplication.NSHoteles:
                    _dbContextFactory = new DbContextFactory(iniPath, "DBSERVIDOR");
                    break;
                case EApplication.SoftRestaurant:
                    _dbContextFactory = new DbContextFactory(iniPath, "DBSOFTRESTAURANT");
                    break;
            }


            // The settings come from the ERP settings repository, so this proxy holds
            // ERPConfigModel records rather than AxConfigModel records.
            using (SqlDbContext ctx = _dbContextFactory.CreateDbContext())
            {
                ISettingsRepositoryERP repository = new SettingsRepositoryERP(ctx);
                Settings = repository.Get();
            }
        }

        public void iniciarconwindows(string _path, int iniciar)
        {

            // Opens the current user's Run key for writing; programs listed there are started when
            // that user logs on to Windows.
            using (RegistryKey ovRk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
            {
                // A value of 1 writes or overwrites the entry with the given path and returns; any
                // other value removes the entry.
                if (iniciar==1)
                    {
                        ovRk.SetValue("Enlace ERP", _path);
                        return;
                    }

                // The entry is deleted only if it appears among the key's value names, so removing
                // one that was never set does nothing.
                foreach (string ovPn in ovRk.GetValueNames())
                {
                    if (ovPn.Equals("Enlace ERP"))
                    {
                        ovRk.DeleteValue("Enlace ERP");
                    }
                }
            }

        }

        /// <summary>
        /// Creates a sale order y actualiza turno 
        /// </summary>
        /// <param name="orderId">The internal order record id</param>
        public ServiceResponse CreateSaleOrder(int orderId, int idturno)
        {
            ServiceResponse response = null;
            string jsonBody = null;
            try
            {
                // Passes folio 0, while CreateSaleOrderWithFolio passes the caller's folio. Unlike
                // AxProxy, no tip payment follows the sale.
                response = SaleService.CreateSaleOrder(orderId, Application, 0, out jsonBody, idturno);
                
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                // jsonBody is an out argument, so RequestBody carries whatever body the service
                // wrote before failing; otherwise it is null.
                response = new ServiceResponse { RequestBody = jsonBody, Message = fail.GetInnermost().Message };
            }

            return response;
        }


        /// <summary>
        /// CancelSaleOrder and CreatecancelSaleOrderWithFolio make the same service call and differ
        /// only in the order of their parameters.
        /// </summary>
        public ServiceResponse CancelSaleOrder(int orderId,int idturno,int Folio)
        {
            ServiceResponse response = null;
            string jsonBody = null;
            try
            {
                response = SaleService.CancelSaleOrder(orderId, idturno, Folio);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                response = new ServiceResponse { RequestBody = jsonBody, Message = fail.GetInnermost().Message };
            }

            return response;
        }

        public ServiceResponse CreatecancelSaleOrderWithFolio(int orderId, int folio,int idturno)
        {
            ServiceResponse response = null;
            string jsonBody = null;
            try
            {
                response = SaleService.CancelSaleOrder(orderId,idturno,folio);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
                response = new ServiceResponse { RequestBody = jsonBody, Message = fail.GetInnermost().Message };
            }

            return response;
        }
        public ServiceResponse CreateSaleOrderWithFolio(int orderId, int folio, int idturno)
        {
            ServiceResponse response = null;
            string jsonBody = null;
            try
            {
                response = SaleService.CreateSaleOrder(orderId, Application, folio, out jsonBody, idturno);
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
        public void SetSaleOrderPending(int orderId,int Idturno,int folio)
        {
            try
            {
                // Errors are logged and swallowed, so a failed update leaves the caller unaware.
                SaleService.SetSaleOrderPending(orderId, Application,Idturno,folio);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
            }
        }
        public void SetcancelSaleOrderPending(int orderId, int Idturno, int folio)
        {
            try
            {
                // Cancellation counterpart of SetSaleOrderPending, with the same swallow-on-error
                // behaviour.
                SaleService.SetcancelSaleOrderPending(orderId, Application, Idturno, folio);
            }
            catch (Exception fail)
            {
                _logger.LogError(fail, null);
            }
        }
        public void SetSaleOrderPendingWithFolio(int folio, int Idturno)
        {
            try
            {
                // This folio-based variant rethrows after logging, unlike the order-based setters.
                SaleService.SetSaleOrderPendingWithFolio(folio, Application,Idturno);
            }
            catch (Exception e)
            {
                _logger.LogError(e, null);
                throw e;
            }
        }

        /// <summary>
        /// Cancellation counterpart of SetSaleOrderPendingWithFolio; it also rethrows after
        /// logging.
        /// </summary>
        public void SetcancelSaleOrderPendingWithFolio(int folio, int Idturno)
        {
            try
            {
                SaleService.SetcancelSaleOrderPendingWithFolio(folio, Application, Idturno);
            }
            catch (Exception e)
            {
                _logger.LogError(e, null);
                throw e;
            }
        }

        public IEnumerable<SalePendingResponseerp> GetAllPendingSaleOrders(DateTime fechaInicio, DateTime fechaFin)
        {
            try
            {
                // Returns SalePendingResponseerp records; failures are logged and rethrown rather
                // than converted into a response.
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
