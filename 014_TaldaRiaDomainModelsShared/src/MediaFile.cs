namespace TaldaRia.Domain.Models.Shared
{
    using System;

    /// <summary>
    /// Representa una imagen, video o documento perteneciente a un producto.
    /// </summary>    
    public class MediaFile
    {
        /// <summary>
        /// Obtiene o establece el objeto principal a partir del cual se formará el identificador del registro.
        /// </summary>
        public virtual Guid? MediaFileId { get; set; }

        /// <summary>
        /// Obtiene o establece el nombre, descripción o página web del documento según el contexto para el cual se esté utilizando.
        /// </summary>
        public virtual string Reference { get; set; }

        /// <summary>
        /// Obtiene o establece el valor que indica si es el archivo definido por default. Si la imagen es utilizada en un producto, 
        /// determina si es la imagen por default a mostrar.
        /// </summary>
        public virtual bool IsDefault { get; set; }
    }    
}
