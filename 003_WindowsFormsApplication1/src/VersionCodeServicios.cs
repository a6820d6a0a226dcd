namespace ActualizadorSRM
{
    /// <summary>
    /// Archivo de versiones del servidor de actualizaciones (urlDescargaNational).
    /// </summary>
    public class VersionCodeServicios
    {
        /// <summary>Version de los servicios.</summary>
        public string versionService { get; set; }
        /// <summary>Zip de los servicios.</summary>
        public string downloadURL1 { get; set; }
        /// <summary>Zip del enlace android.</summary>
        public string downloadURL2 { get; set; }
        /// <summary>Zip de las librerias delivery.</summary>
        public string downloadURL5 { get; set; }
        /// <summary>Log de cambios.</summary>
        public string urlACCESS2 { get; set; }
        /// <summary>Version de las librerias delivery.</summary>
        public string VersionDllDownload { get; set; }
    }

    /// <summary>
    /// Version de la aplicacion android (info.txt).
    /// </summary>
    public class AppVersion
    {
        public string VersionApp { get; set; }
    }
}
