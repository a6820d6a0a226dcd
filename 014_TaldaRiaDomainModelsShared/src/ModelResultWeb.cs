/*
 * Response shape for web calls: a short message and a complete one, a CodeResponse status, a
 * partial view name and a payload.
 */
using TaldaRia.Domain.Models.Shared;
using System;

namespace TaldaRia.Domain.Models.Shared
{
    /// <summary>
    /// Defines the <see cref="ModelResultWeb" />
    /// </summary>
    public class ModelResultWeb
    {
        /// <summary>
        /// Gets or sets the Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the MessageComplete
        /// </summary>
        public string MessageComplete { get; set; }

        /// <summary>
        /// Gets or sets the Status
        /// </summary>
        public CodeResponse Status { get; set; }

        public string partialView { get; set; }

        [Obsolete("Marcado como obsoleto porque se encuentra mal escrito")]
        public object Objet { get; set; }

        /// <summary>
        /// Independent of Objet: setting one does not fill the other, so the payload must be read
        /// from whichever property the producer set.
        /// </summary>
        public object Object { get; set; }
    }
}
