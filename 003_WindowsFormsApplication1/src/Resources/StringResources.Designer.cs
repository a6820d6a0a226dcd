// Strongly typed access to Resources/StringResources.resx (Spanish; StringResources.en.resx: English).
namespace ActualizadorSRM.Resources {
    using System;

    internal class StringResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StringResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ActualizadorSRM.Resources.StringResources", typeof(StringResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>Actualizador SRM</summary>
        internal static string sActualizador {
            get {
                return ResourceManager.GetString("sActualizador", resourceCulture);
            }
        }

        /// <summary>Actualizar</summary>
        internal static string sActualizar {
            get {
                return ResourceManager.GetString("sActualizar", resourceCulture);
            }
        }

        /// <summary>Aplicación Android</summary>
        internal static string sAppAndroid {
            get {
                return ResourceManager.GetString("sAppAndroid", resourceCulture);
            }
        }

        /// <summary>Buscando actualizaciones...</summary>
        internal static string sBuscandoActu {
            get {
                return ResourceManager.GetString("sBuscandoActu", resourceCulture);
            }
        }

        /// <summary>Cancelando el proceso...</summary>
        internal static string sCancelandoProceso {
            get {
                return ResourceManager.GetString("sCancelandoProceso", resourceCulture);
            }
        }

        /// <summary>Cancelar</summary>
        internal static string sCancelar {
            get {
                return ResourceManager.GetString("sCancelar", resourceCulture);
            }
        }

        /// <summary>¿Desea cancelar la actualización? Se revertirán los cambios.</summary>
        internal static string sCancelarActualizacion {
            get {
                return ResourceManager.GetString("sCancelarActualizacion", resourceCulture);
            }
        }

        /// <summary>Confirmación</summary>
        internal static string sConfirmacion {
            get {
                return ResourceManager.GetString("sConfirmacion", resourceCulture);
            }
        }

        /// <summary>Creando punto de restauración...</summary>
        internal static string sCreandoPunto {
            get {
                return ResourceManager.GetString("sCreandoPunto", resourceCulture);
            }
        }

        /// <summary>Librerías Delivery</summary>
        internal static string sDelivery {
            get {
                return ResourceManager.GetString("sDelivery", resourceCulture);
            }
        }

        /// <summary>La descarga ha finalizado correctamente.</summary>
        internal static string sDescargaFin {
            get {
                return ResourceManager.GetString("sDescargaFin", resourceCulture);
            }
        }

        /// <summary>Descargado</summary>
        internal static string sDescargado {
            get {
                return ResourceManager.GetString("sDescargado", resourceCulture);
            }
        }

        /// <summary>Descargando actualización...</summary>
        internal static string sDescargando {
            get {
                return ResourceManager.GetString("sDescargando", resourceCulture);
            }
        }

        /// <summary>Descargando actualización de servicios (1/3)...</summary>
        internal static string sDescargandoActu1 {
            get {
                return ResourceManager.GetString("sDescargandoActu1", resourceCulture);
            }
        }

        /// <summary>Descargando actualización del enlace (2/3)...</summary>
        internal static string sDescargandoActu2 {
            get {
                return ResourceManager.GetString("sDescargandoActu2", resourceCulture);
            }
        }

        /// <summary>Descargando actualización de delivery (3/3)...</summary>
        internal static string sDescargandoActu3 {
            get {
                return ResourceManager.GetString("sDescargandoActu3", resourceCulture);
            }
        }

        /// <summary>Ocurrió un error al actualizar.</summary>
        internal static string sErrorActualizar {
            get {
                return ResourceManager.GetString("sErrorActualizar", resourceCulture);
            }
        }

        /// <summary>No se pudo crear la copia de seguridad.</summary>
        internal static string sErrorCopiaSeg {
            get {
                return ResourceManager.GetString("sErrorCopiaSeg", resourceCulture);
            }
        }

        /// <summary>Importante</summary>
        internal static string sImportante {
            get {
                return ResourceManager.GetString("sImportante", resourceCulture);
            }
        }

        /// <summary>La instalación ha finalizado. Se abrirá la página de configuración de los servicios.</summary>
        internal static string sInstalacionFin {
            get {
                return ResourceManager.GetString("sInstalacionFin", resourceCulture);
            }
        }

        /// <summary>Instalando actualización...</summary>
        internal static string sInstalandoActualizacion {
            get {
                return ResourceManager.GetString("sInstalandoActualizacion", resourceCulture);
            }
        }

        /// <summary>No se pudo acceder al servidor de actualizaciones.</summary>
        internal static string sNoAccesoService {
            get {
                return ResourceManager.GetString("sNoAccesoService", resourceCulture);
            }
        }

        /// <summary>No hay conexión con el servidor de actualizaciones.</summary>
        internal static string sNoConexion {
            get {
                return ResourceManager.GetString("sNoConexion", resourceCulture);
            }
        }

        /// <summary>No es necesario descargar nada.</summary>
        internal static string sNoDescarga {
            get {
                return ResourceManager.GetString("sNoDescarga", resourceCulture);
            }
        }

        /// <summary>No se encuentra el archivo Parameters.xml.</summary>
        internal static string sNoEncuentraArchivo {
            get {
                return ResourceManager.GetString("sNoEncuentraArchivo", resourceCulture);
            }
        }

        /// <summary>No se pudo conectar con los servicios SRM.</summary>
        internal static string sNoServices {
            get {
                return ResourceManager.GetString("sNoServices", resourceCulture);
            }
        }

        /// <summary>El proceso ha sido cancelado.</summary>
        internal static string sProcesoCancelado {
            get {
                return ResourceManager.GetString("sProcesoCancelado", resourceCulture);
            }
        }

        /// <summary>Proceso completado.</summary>
        internal static string sProcesoComp {
            get {
                return ResourceManager.GetString("sProcesoComp", resourceCulture);
            }
        }

        /// <summary>Este proceso puede durar unos minutos.</summary>
        internal static string sProcesoDurar {
            get {
                return ResourceManager.GetString("sProcesoDurar", resourceCulture);
            }
        }

        /// <summary>Salir</summary>
        internal static string sSalir {
            get {
                return ResourceManager.GetString("sSalir", resourceCulture);
            }
        }

        /// <summary>Servicios y enlace</summary>
        internal static string sServicioyEnlace {
            get {
                return ResourceManager.GetString("sServicioyEnlace", resourceCulture);
            }
        }

        /// <summary>El sistema está actualizado.</summary>
        internal static string sSistemaActualizado {
            get {
                return ResourceManager.GetString("sSistemaActualizado", resourceCulture);
            }
        }

        /// <summary>Última versión:</summary>
        internal static string sUltimaVer {
            get {
                return ResourceManager.GetString("sUltimaVer", resourceCulture);
            }
        }

        /// <summary>Versión actual:</summary>
        internal static string sVersionActual {
            get {
                return ResourceManager.GetString("sVersionActual", resourceCulture);
            }
        }
    }
}
