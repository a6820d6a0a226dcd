/*
 * Runs the online-orders sync service by itself: builds the restaurant connection (CadConexion.Cadena)
 * from the POS ini named by the rutaini setting of ServiceSRAPP.dll.config, checks the DELIVERYHUB
 * licence with SRLicense.Authorization.Validate, and then runs PDescarga.ProcesarOrderDownload every
 * interval (seconds, first argument, 60 by default), one cycle at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Data.Entity;
using System.Threading;
using CadConexion;
using ServiceSRAPP.Contexto;
using ServiceSRAPP.Procesos;

namespace ServiceSRAPP.Start
{
    public static class Program
    {
        // The restaurant database exists already, as ServiceSRAPP.dll.config's entityFramework section
        // says; EF reads only the host's configuration, so the host turns the initializer off.
        static Program()
        {
            Database.SetInitializer<ContextDB>(null);
        }

        public static int Main(string[] args)
        {
            int interval = args.Length > 0 ? int.Parse(args[0]) : 60;
            var settings = ConfigurationManager.OpenExeConfiguration(typeof(PDescarga).Assembly.Location).AppSettings.Settings;
            string rutaini = settings["rutaini"]?.Value;
            var cadena = new Cadena("DBSOFTRESTAURANT", rutaini);

            var parametros = new PConsultas().ConsultaPametros();
            Guid app;
            if (parametros == null || !Guid.TryParse(parametros.AuthorizedApp, out app)
                || SRLicense.Authorization.Validate(cadena.getConnectionString(), app) == null)
            {
                Console.Error.WriteLine("ServiceSRAPP: licencia DELIVERYHUB no valida; el servicio no se inicia.");
                return 1;
            }

            while (true)
            {
                RunCycle(cadena);
                Thread.Sleep(TimeSpan.FromSeconds(interval));
            }
        }

        /// <summary>
        /// Runs one download cycle and returns when it has finished. ProcesarOrderDownload is async
        /// void, so its end is seen through the synchronization context it runs on.
        /// </summary>
        public static void RunCycle(Cadena cadena)
        {
            CycleContext.Run(() => new PDescarga().ProcesarOrderDownload(null, cadena, null));
        }

        sealed class CycleContext : SynchronizationContext
        {
            readonly BlockingCollection<Tuple<SendOrPostCallback, object>> queue = new BlockingCollection<Tuple<SendOrPostCallback, object>>();
            int pending;

            public override void Post(SendOrPostCallback d, object state) { queue.Add(Tuple.Create(d, state)); }

            public override void OperationStarted() { Interlocked.Increment(ref pending); }

            public override void OperationCompleted()
            {
                if (Interlocked.Decrement(ref pending) == 0) queue.CompleteAdding();
            }

            public static void Run(Action start)
            {
                var context = new CycleContext();
                var previous = Current;
                SetSynchronizationContext(context);
                try
                {
                    start();
                    foreach (var item in context.queue.GetConsumingEnumerable()) item.Item1(item.Item2);
                }
                finally
                {
                    SetSynchronizationContext(previous);
                }
            }
        }
    }
}
