/*
 * Holds the app's data shapes: result wrappers that pair an object with a message, a license
 * record, a reply shape, and view models for kiosk setup, kiosk pictures and translated labels.
 * The license record's JSON carries both encrypted date strings and DateTime dates.
 * KioscoSetupViewModel is the only type with behavior. Its constructor copies a
 * ConfiguracionKiosco into form fields, applying lower bounds or defaults. ToEntity maps part of
 * those fields back into a new ConfiguracionKiosco.
 */
using encryptor;
using Entidades;
using MenuElectronico.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace MenuElectronico.Models
{
    /// <summary>
    /// Pairs any result object with a StoreMessageResult that carries status, type and error text.
    /// </summary>
    public class StoreModelResult
    {
        public object Object { get; set; }
        public StoreMessageResult Message { get; set; }

    }

    public class StoreLicense
    {
        public Guid LicenseId { get; set; }
        /// <summary>
        /// The JSON key StartDate carries the encrypted text and DecryptedStartDate carries the
        /// DateTime. EndDate and ExpirationLicenceDate are paired the same way.
        /// </summary>
        [JsonProperty("StartDate")]
        public string EncryptedStartDate { get; set; }
        [JsonProperty("DecryptedStartDate")]
        public DateTime StartDate { get; set; }
        [JsonProperty("EndDate")]
        public string EncryptedEndDate { get; set; }
        [JsonProperty("DecryptedEndDate")]
        public DateTime EndDate { get; set; }
        public Guid LicenseCode { get; set; }
        public string Name { get; set; }
        public long Days { get; set; }
        public long Module { get; set; }
        public string ModuleName { get; set; }
        public Guid Application { get; set; }
        public Guid CompanyId { get; set; }
        public bool IsInclude { get; set; }
        [JsonProperty("ExpirationLicenceDate")]
        public string EncryptedExpirationLicenceDate { get; set; }
        [JsonProperty("DecryptedExpirationLicenceDate")]
        public DateTime ExpirationLicenceDate { get; set; }
        public Guid? FKLicense { get; set; }
    }

    public class RespuestaServicio
    {
        public int verificaconexion { get; set; }
        public string numerocontrol { get; set; }
        public double version { get; set; }
        public int disp_srm { get; set; }
    }

    public class StoreMessageResult
    {
        public string Application { get; set; }
        public string ErrorMessage { get; set; }
        public long Status { get; set; }
        public string Type { get; set; }
    }

    /// <summary>
    /// Simpler result wrapper: the message is plain text and Status is a boolean rather than a
    /// StoreMessageResult.
    /// </summary>
    public class ModelResult
    {
        public object Object { get; set; }
        public string Message { get; set; }
        public Boolean Status { get; set; }
    }
    #region Vistas

    public class KioscoSetupViewModel
    {
        /// <summary>
        /// HiddenInput renders the company id as a hidden field in editor templates, so it can
        /// travel back with the posted settings.
        /// </summary>
        [HiddenInput]
        public string IdEmpresa { get; set; }
        public bool UsarComerAqui { get; set; }
        public bool UsarParaLlevar { get; set; }
        public bool UsarNumeroMesa { get; set; }
        public bool UsarFoodCourt { get; set; }
        public int TipoTecladoNumeroMesa { get; set; }
        public bool UsarNumeroOrden { get; set; }
        public int TipoTecladoNumeroOrden { get; set; }
        public bool UsarPagarEnCaja { get; set; }
        public bool UsarPagarAqui { get; set; }
        public bool DesglosarProductosTicketPagarCaja { get; set; }
        public bool ImprimirComandaPagarCaja { get; set; }
        public bool UsarDescripcionDelivery { get; set; }
        public bool MostrarCheckDescripcionDelivery { get; set; }
        public bool MostrarCheckFoodCourt { get; set; }
        /// <summary>
        /// Both transition times are hidden fields in editor templates. They carry the value the
        /// constructor set, which is at least 3 when a configuration was given.
        /// </summary>
        [HiddenInput]
        public int SegundosTransicionInicio { get; set; }
        [HiddenInput]
        public int SegundosTransicionPromocional { get; set; }
        public int TipoFondoPantalla { get; set; }
        public string ColorFondo { get; set; }
        public string ColorTexto { get; set; }
        public ImagenesViewModel ImagenFondo { get; set; }
        public int FoodCourtTipoFondoPantalla { get; set; }
        public string FoodCourtColorFondo { get; set; }
        public string FoodCourtColorTexto { get; set; }
        public ImagenesViewModel FoodCourtImagenFondo { get; set; }
        /// <summary>
        /// Always starts as an empty list, since the constructor never fills it.
        /// </summary>
        public List<FormaDePagoViewModel> FormasDePago { get; set; }


        /// <summary>
        /// A null configuration yields defaults: every Usar flag false, 5-second transitions,
        /// background type 1 and keyboard types 1, with IdEmpresa and the colors left null. Neither
        /// branch sets MostrarCheckDescripcionDelivery, MostrarCheckFoodCourt or the two image
        /// fields.
        /// </summary>
        public KioscoSetupViewModel(ConfiguracionKiosco configuracion)
        {
            if (configuracion != null)
            {
                this.UsarComerAqui = configuracion.UsarComerAqui;
                this.UsarNumeroMesa = configuracion.UsarNumeroMesa;
                this.UsarNumeroOrden = configuracion.UsarNumeroOrden;
                this.UsarPagarAqui = configuracion.UsarPagarAqui;
                this.UsarPagarEnCaja = configuracion.UsarPagarEnCaja;
                this.UsarParaLlevar = configuracion.UsarParaLlevar;
                this.UsarFoodCourt = configuracion.UsarFoodCourt;
                this.UsarDescripcionDelivery = configuracion.UsarDescripcionDelivery;
                this.DesglosarProductosTicketPagarCaja = configuracion.DesglosarProductosTicketPagarCaja;
                this.IdEmpresa = configuracion.IdEmpresa;
                // Applies lower bounds: transitions below 3 seconds become 3 (0 becomes 3, 7 stays
                // 7), and background types below 1 become 1.
                this.SegundosTransicionInicio = configuracion.SegundosTransicionInicio < 3 ? 3 : configuracion.SegundosTransicionInicio;
                this.SegundosTransicionPromocional = configuracion.SegundosTransicionPromocional < 3 ? 3 : configuracion.SegundosTransicionPromocional;
                this.TipoFondoPantalla = configuracion.TipoFondoPantalla < 1 ? 1 : configuracion.TipoFondoPantalla;
                this.ColorFondo = configuracion.ColorFondo;
                this.ColorTexto = configuracion.ColorTexto;
                this.ImprimirComandaPagarCaja = configuracion.ImprimirComandaPagarCaja;
                this.TipoTecladoNumeroMesa = configuracion.TipoTecladoNumeroMesa;
                this.TipoTecladoNumeroOrden = configuracion.TipoTecladoNumeroOrden;
                this.FoodCourtTipoFondoPantalla = configuracion.FoodCourtTipoFondoPantalla < 1 ? 1 : configuracion.FoodCourtTipoFondoPantalla;
                this.FoodCourtColorFondo = configuracion.FoodCourtColorFondo;
                this.FoodCourtColorTexto = configuracion.FoodCourtColorTexto;
            }
            else
            {
                this.UsarComerAqui = false;
                this.UsarNumeroMesa = false;
                this.UsarNumeroOrden = false;
                this.UsarPagarAqui = false;
                this.UsarPagarEnCaja = false;
                this.UsarParaLlevar = false;
                this.UsarDescripcionDelivery = false;
                this.DesglosarProductosTicketPagarCaja = false;
                this.SegundosTransicionInicio = 5;
                this.SegundosTransicionPromocional = 5;
                this.TipoFondoPantalla = 1;
                this.FoodCourtTipoFondoPantalla = 1;
                this.ImprimirComandaPagarCaja = false;
                this.TipoTecladoNumeroMesa = 1;
                this.TipoTecladoNumeroOrden = 1;
            }
            this.FormasDePago = new List<FormaDePagoViewModel>();
        }

        /// <summary>
        /// Copies only the company id, the eight Usar flags, ImprimirComandaPagarCaja and the two
        /// keyboard types. Transition times, background types, colors, images and
        /// DesglosarProductosTicketPagarCaja are not copied, so they keep whatever a new
        /// ConfiguracionKiosco holds.
        /// </summary>
        public ConfiguracionKiosco ToEntity()
        {
            return new ConfiguracionKiosco 
            { 
                IdEmpresa = this.IdEmpresa, 
                UsarComerAqui = this.UsarComerAqui, 
                UsarNumeroMesa = this.UsarNumeroMesa, 
                UsarNumeroOrden = this.UsarNumeroOrden, 
                UsarPagarAqui = this.UsarPagarAqui, 
                UsarPagarEnCaja = this.UsarPagarEnCaja, 
                UsarParaLlevar = this.UsarParaLlevar,
                UsarDescripcionDelivery = this.UsarDescripcionDelivery,
                ImprimirComandaPagarCaja = this.ImprimirComandaPagarCaja,
                TipoTecladoNumeroMesa = this.TipoTecladoNumeroMesa,
                TipoTecladoNumeroOrden = this.TipoTecladoNumeroOrden,
                UsarFoodCourt = this.UsarFoodCourt
            };
        }
    }

    public class KioskoPicturesViewModel
    {
        [HiddenInput]
        public string IdEmpresa { get; set; }
        /// <summary>
        /// Display sets the label shown for this field.
        /// </summary>
        [Display(Name = "Segundos entre imágenes")]
        public int SegundosTransicion { get; set; }
        /// <summary>
        /// The image type is a hidden field in editor templates, like the company id.
        /// </summary>
        [HiddenInput]
        public ETipoImagen TipoImagen { get; set; }
        public List<ImagenesViewModel> Imagenes { get; set; }
    }


    #endregion

    #region Traducciones BD

    public class TraduccionesIdentificadorViewModel
    {
        /// <summary>
        /// Three labels, one each for the title, message and error text, each held as
        /// IdiomasEtiquetas.
        /// </summary>
        public IdiomasEtiquetas EtiquetaTitulo { get; set; }
        public IdiomasEtiquetas EtiquetaMensaje { get; set; }
        public IdiomasEtiquetas EtiquetaError { get; set; }
    }

    #endregion
}
