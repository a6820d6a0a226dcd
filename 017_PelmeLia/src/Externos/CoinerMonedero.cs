/*
 * Builds a receipt code and saves it as a QR image. generaQR reverses the folio, pads the branch
 * ID, formats the date and turns the total into digits, then appends an eight-digit check value
 * hashed from those fields plus the key. It compacts that string, puts the domain in front and
 * encodes the result. The compacted code and any error are kept in instance fields, so getCodigo
 * and the error getters report on the latest generaQR call. Failures never escape: they fill the
 * error fields and make generaQR return 0 instead of 1.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Drawing.Imaging;

namespace Externos
{
    /// <summary>
    /// ClassInterfaceType.None means COM gets no automatically generated class interface for this
    /// type.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class CoinerMonedero : Externos.InterFaceCoiner
    {
        /// <summary>
        /// The three error fields are cleared at the start of every generaQR call. Codigo is only
        /// overwritten once compression runs, so after an early failure it still holds the previous
        /// code.
        /// </summary>
        private string Err = string.Empty, InnerErr = string.Empty, StackTrace = string.Empty, Codigo = string.Empty;

        // getters para obtener los datos de errores, version de la dll y el código
        public string getError()
        {
            return Err;
        }

        public string getInnerError()
        {
            return InnerErr;
        }

        public string getStackTraceError()
        {
            return StackTrace;
        }

        public string getVersion()
        {
            // Reads the version of the assembly that contains this class and returns it in its
            // four-part dotted form.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = assembly.GetName();
            Version version = assemblyName.Version;
            return version.ToString();
        }

        public string getCodigo()
        {
            return Codigo;
        }

        // funcion principal, ahi se implementa todo
        public int generaQR(string folio,string fecha,decimal total,string idestablecimiento,string dominio, string llave, string rutaImg, int formatoImg)
        {
            //inicializamos variables 
            int retorno = 0;
            // Clearing the error fields first keeps messages from an earlier call from appearing
            // after a successful one.
            Err = string.Empty;
            StackTrace = string.Empty;
            InnerErr = string.Empty;

            // Any exception thrown in here lands in the outer catch and leaves retorno at 0. This
            // includes a null folio or ID, or a date string that the current culture cannot parse.
            try
            {
                // Invertimos la cadena del folio
                string folioInvertido = reverseString(folio);

                //aniadimos 0 a la izquierda del idestablecimiento 
                idestablecimiento = idestablecimiento.PadLeft(3, '0');

                //damos formato de fecha para nuestro qr
                DateTime dfecha = Convert.ToDateTime(fecha);
                // The date is written as two digits each for year, month, day, hour and minute,
                // giving ten digits; seconds are dropped. Before this, PadLeft turned an ID of "7"
                // into "007" and left longer IDs unchanged.
                fecha = dfecha.ToString("yyMMddHHmm");

                //eliminamos el punto del total
                string tTotal = eliminapuntos(total.ToString());
                
                //generamos nuestro verificador que lleva folio,idestablecimiento,total,fecha y llave
                string verificador = generaVerificador(folio,idestablecimiento,tTotal,fecha,llave);
                
                //ahora unimos los datos de folioInvertido,idestablecimiento,fecha,total y verificador y los comprimimos
                Codigo = comprimirInfo(folioInvertido + idestablecimiento + fecha + tTotal + verificador);

                // Finalmente el codigo comprimido lo unimos con el dominio que traera nuestro QRCode
                String data = dominio + "/" + Codigo; // codigo comprimido final
                
                //configuramos la libreria para generar nuestro ultimo codigo QRCode
                ThoughtWorks.QRCode.Codec.QRCodeEncoder encoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();

                // The data is encoded in byte mode as UTF-8 bytes (see Encode below). Scale 1
                // gives one pixel per module, the symbol version is fixed at 4, and error
                // correction is level L.
                encoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
                encoder.QRCodeScale = Convert.ToInt16(1); // Escala del tamaño QR
                encoder.QRCodeVersion = Convert.ToInt16("4");
                encoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.L;

                System.Drawing.Image img;

                try
                {
                    // Each of the catches below rethrows, so a library failure ends in the outer
                    // catch and asignaException like any other error.
                    img = encoder.Encode(data, System.Text.Encoding.UTF8);
                }
                //atrapamos las execpciones de la libreria
                catch (ThoughtWorks.QRCode.ExceptionHandler.AlignmentPatternNotFoundException ex)
                {
                    throw;
                }
                catch (ThoughtWorks.QRCode.ExceptionHandler.DecodingFailedException ex)
                {
                    throw;
                }
                catch (ThoughtWorks.QRCode.ExceptionHandler.FinderPatternNotFoundException ex)
                {
                    throw;
                }
                catch (ThoughtWorks.QRCode.ExceptionHandler.InvalidDataBlockException ex)
                {
                    throw;
                }
                catch (ThoughtWorks.QRCode.ExceptionHandler.InvalidVersionException ex)
                {
                    throw;
                }
                catch (ThoughtWorks.QRCode.ExceptionHandler.SymbolNotFoundException ex)
                {
                    throw;
                }
                catch (ThoughtWorks.QRCode.ExceptionHandler.VersionInformationException ex)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw;
                }

                // Generamos imagen de QRCode, la imagen se generara en el path con formato elegido
                using (img)
                switch (formatoImg)
                {
                    // 1 saves JPEG, 2 BMP, 3 GIF and 4 PNG. Any other value saves no file, yet the
                    // method still returns 1.
                    case 1:
                        img.Save(rutaImg, System.Drawing.Imaging.ImageFormat.Jpeg);
                        break;
                    case 2:
                        img.Save(rutaImg, System.Drawing.Imaging.ImageFormat.Bmp);
                        break;
                    case 3:
                        img.Save(rutaImg, System.Drawing.Imaging.ImageFormat.Gif);
                        break;
                    case 4:
                        img.Save(rutaImg, System.Drawing.Imaging.ImageFormat.Png);
                        break;
                }

                // Reached only after encoding, and saving if a known format was chosen, completed
                // without an exception.
                retorno = 1; //exito
            }
            //atrapamos execpciones por si hay algo anterior a la llamada a la libreria
            catch (Exception ex)
            {
                // Records the message, stack trace and any inner message; generaQR then returns 0.
                asignaException(ex);
            }

            //retornamos el resultado de la ejecucion
            return retorno;
        }

        /// <summary>
        /// InnerErr is only assigned when there is an inner exception; otherwise it keeps the empty
        /// value set at the start of generaQR.
        /// </summary>
        private void asignaException(Exception ex) 
        {
            Err = ex.Message;
            StackTrace = ex.StackTrace;

            if (ex.InnerException != null)
                InnerErr = ex.InnerException.Message;
            
        }

        //Invierte la cadena recibida
        private string reverseString(string s)
        {
            // Reverses UTF-16 code units, for example "1234" becomes "4321".
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        //Función que genera el registro verificador
        private string generaVerificador(string folio,string idestablecimiento,string total,string fecha, string llave)
        {
            //inicializamos variables
            string retorno = string.Empty, hash = string.Empty;

            // The hash input uses the folio before reversal and the order folio, ID, total, date,
            // key. This differs from the order of the payload in generaQR, so the check value must
            // be rebuilt in this exact order. The using block disposes the MD5 instance.
            using(MD5 md5Hash = MD5.Create()){
                hash = GetMd5Hash(md5Hash,folio+idestablecimiento+total+fecha+llave);
            }

            // Obtiene 8 caracteres del hash a partir de la posicion 10.
            hash = hash.Substring(10, 8);

            //convierte la cadena recibida a un arreglo
            char[] ch = hash.ToCharArray();

            /* Recorre el arreglo completo de la cadena generada buscando letras
             * para sustituirlos por numeros
             */
            for (int xx = 0; xx < ch.Length; xx++)
            {
                // The hex digest is lowercase, so the only non-digits are a to f. They map to 0 to
                // 5, leaving eight decimal digits; for example "3fa0b9c1" becomes "35001921".
                if (!Char.IsNumber(ch[xx]))
                {
                    switch (ch[xx])
                    {
                        case 'a':
                            ch[xx] = '0';
                            break;
                        case 'b':
                            ch[xx] = '1';
                            break;
                        case 'c':
                            ch[xx] = '2';
                            break;
                        case 'd':
                            ch[xx] = '3';
                            break;
                        case 'e':
                            ch[xx] = '4';
                            break;
                        case 'f':
                            ch[xx] = '5';
                            break;
                    }
                }
            }

            // retornamos la cadena con la parte de numeros extraidos de la cadena generada por MD5
            retorno = new string(ch);

            return retorno;
        }

        //Función que genera el hash generado por MD5: http://msdn.microsoft.com/en-us/library/system.security.cryptography.md5.aspx
        private string GetMd5Hash(MD5 md5Hash, string input)
        {

            // Se Convierte la cadena de entrada a un arreglo de bytes y	computa el hash
            byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
            
            // Crea un constructor de cadenas
            StringBuilder sBuilder = new StringBuilder();
            
            // Recorre cada byte del hash y le da formato.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" writes each byte as two lowercase hex digits, so the 16-byte MD5 result
                // becomes 32 characters. The caller takes characters 10 to 17 of these.
                sBuilder.Append(data[i].ToString("x2"));
            }
            
            // Retorna la cadena hexadecimal.
            return sBuilder.ToString();
        }


        //Función para eliminar los punto y agregar 2 ceros, ej: $15.76 = 0001576
        private string eliminapuntos(string tcImporte)
        {
            // Examples: 15.76 becomes "1576" and then "0001576"; 15.7 becomes "1570" and then
            // "0001570"; 15 has no separator, becomes "1500" and then "0001500".
            String lsImporte, lsCentavos;
            string retorno = string.Empty;
            int lnPos, lnLen;


            // The separator is looked up from the current culture. lnPos must be greater than 0,
            // so a separator at the very start is treated as no separator.
            lnPos = tcImporte.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
            if (lnPos > 0)
            {

                lsImporte = tcImporte.Substring(0, lnPos);

                lsCentavos = tcImporte.Substring(lnPos + 1);
                lnLen = lsCentavos.Length;

                if (lnLen > 0)
                {
                    // A single cents digit is padded, so "7" becomes "70". More than two digits
                    // are cut to the first two.
                    lsCentavos = lsCentavos.PadRight(2, '0').Substring(0, 2);
                }
                else
                {
                    lsCentavos = "00";
                }
                retorno = lsImporte + lsCentavos;

            }
            else
            {
                retorno = tcImporte + "00";

            }

            // PadLeft only pads to seven characters; longer amounts stay at their full length.
            retorno = retorno.PadLeft(7, '0');
            return retorno;
        }

        //Función que comprime la cadena sustituyendo pares de digitos por letras y la invierte
        private string comprimirInfo(string cadenaoriginal)
        {
            // Leading and trailing whitespace is trimmed before the digit pairs are replaced.
            string deTipeado = cadenaoriginal.Trim();
            String[] detipear = new String[50] {"00","01","02","03","04","05","06","07","08","09","10","11","12","13","14","15","16","17","18","19",
                                   "20","21","22","23","24","25","26","27","28","29","30","31","32","33","34","35","36","37","38","39",
                                   "40","41","42","43","44","45","46","47","48","49" };
			// Entry i of this table replaces entry i of detipear; pairs 50 to 99 have no entry and
			// stay as digits.
			String[] detipeado = new String[50] {"h","U","a","C","p","A","B","c","i","y","M","x","L","m","n","d","o","z","k","Q","S","T","P","N",
                                   "F","E","g","q","j","D","r","b","Z","V","w","Y","f","u","v","K","t","X","G","W","J","s","e","R","H","I" };

            // Each Replace runs over the whole string, left to right and without overlaps, in
            // table order, so earlier pairs take precedence. For example, in "1201" the pair "01"
            // is replaced first and then "12", so the overlapping "20" is never used.
            for (int xx = 0; xx < detipear.Length; xx++)
                deTipeado = deTipeado.Replace(detipear[xx], detipeado[xx]);

            // The replaced string is reversed before it is returned.
            return reverseString(deTipeado);
        }
    }
}
