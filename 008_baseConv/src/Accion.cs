using System;

namespace baseConv
{
    public class Accion
    {
        //Método para encriptar una cadena
        public String Encripta(String cadena)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(cadena));
        }

        //Méto para desencriptar una cadena previamente encriptada
        public String Desencripta(string cadena)
        {
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(cadena));
        }
    }
}
