/*
 * Converts a string to and from an encoded form using baseConv.Accion. Cripted reverses the
 * characters and then applies Encripta twice. Decripted applies Desencripta twice and reverses the
 * result only when val is 1. So "abc" becomes Encripta(Encripta("cba")), and Decripted(x, 1)
 * undoes that.
 */
using System;
using System.Linq;

namespace WebServiceSRCM.Security
{
    public class ClassCript
    {

        public String Cripted(String cadena)
        {

            baseConv.Accion con=new baseConv.Accion();

            char[] arreglo = cadena.ToCharArray();
            Array.Reverse(arreglo);
            String cadenav = new String(arreglo);

            return con.Encripta(con.Encripta(cadenav));

        }

        public String Decripted(String cadena,int val)
        {
            baseConv.Accion con = new baseConv.Accion();
            String descripctado=con.Desencripta(con.Desencripta(cadena));

            if (val == 1)
            {
                char[] arreglo = descripctado.ToCharArray();
                Array.Reverse(arreglo);
                descripctado = new String(arreglo);
                return descripctado;
                
            } else
            {
                return descripctado;
            }
        }



    }
}
