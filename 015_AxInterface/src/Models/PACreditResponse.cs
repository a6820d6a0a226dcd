/*
 * Credit data: decimal limit, balance and available balance, plus an error string.
 */
namespace AxInterface.Models
{
    public class PACreditResponse
    {
        public decimal limiteCredito { get; set; }
        public decimal saldo { get; set; }
        public decimal saldoDisponible { get; set; }
        public string error { get; set; }
    }
}
