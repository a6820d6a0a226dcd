/*
 * These are JSON response shapes for wallet coupon and payment calls. A coupon reply carries a
 * status, a coupon and an expiration date, and a payment request reply carries a status, a token
 * and a transaction. ReceivedPaymentViewModel nests each payment's accounts, amounts, reference
 * and token under Details and adds a Summary of totals. PaymentListViewModel holds optional totals
 * with a flat Pay list.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;

namespace WalletRenraVel.Models.Response
{
    class CouponViewModel
    {
        public string Status { get; set; }
        public string Coupon { get; set; }
        /// <summary>
        /// Maps the JSON key Expiration_Date; the value stays a string, so no date parsing or
        /// format check happens on read.
        /// </summary>
        [JsonProperty("Expiration_Date")]
        public string ExpirationDate { get; set; }

    }

    class PaymentRequestViewModel
    {
        public string Status { get; set; }
        public string Token { get; set; }
        public string Transaction { get; set; }

    }

    class PaymentListViewModel
    {
        /// <summary>
        /// These totals are nullable, so a total absent from the JSON stays null rather than
        /// reading as zero, unlike the non-nullable amounts in Pay.
        /// </summary>
        public decimal? Amount { get; set; }
        public decimal? FeeAmount { get; set; }
        public decimal? TipAmount { get; set; }
        public string Currency { get; set; }
        public List<Pay> Pays { get; set; }
    }

    class Pay
    {
        public int DocumentType { get; set; }
        /// <summary>
        /// Date, time and time zone are kept as strings exactly as received.
        /// </summary>
        public string DateTime { get; set; }
        public string TimeZone { get; set; }
        public string Transaction { get; set; }
        public string Authorization { get; set; }
        public int CashRegister { get; set; }
        public string FromAccount { get; set; }
        public string ToAccount { get; set; }
        public string Reference { get; set; }
        public string Token { get; set; }
        public string TokenTransaction { get; set; }
        public decimal Amount { get; set; }
        public decimal FeeAmount { get; set; }
        public decimal TipAmount { get; set; }
    }

    class ReceivedPaymentViewModel
    {
        public string Status { get; set; }
        public List<PaymentViewModel> Payments { get; set; }
        public SummaryViewModel Summary { get; set; }
    }

    class PaymentViewModel
    {
        public string Document { get; set; }
        public string DateTime { get; set; }
        public string TimeZone { get; set; }
        public string Transaction { get; set; }
        public string Authorization { get; set; }
        public int CashRegister { get; set; }
        /// <summary>
        /// Groups the source account, the destination with its amounts and reference, and the token
        /// data for one payment.
        /// </summary>
        public DetailViewModel Details { get; set; }
    }

    class SummaryViewModel
    {
        public string Account { get; set; }
        public string Currency { get; set; }
        public decimal Amount { get; set; }
        public decimal Fee { get; set; }
        public decimal Tip { get; set; }
    }

    class DetailViewModel
    {
        public FromViewModel From { get; set; }
        public ToViewModel To { get; set; }
        public TokenViewModel Token { get; set; }
    }

    class FromViewModel
    {
        public string Account { get; set; }
    }

    class ToViewModel
    {
        public string Account { get; set; }
        public string SubAccount { get; set; }
        /// <summary>
        /// Amounts here are nullable, so a destination without them reads as null rather than zero.
        /// </summary>
        public decimal? Amount { get; set; }
        public string Currency { get; set; }
        public decimal? FeeAmount { get; set; }
        public decimal? TipAmount { get; set; }
        public ReferenceViewModel Reference { get; set; }
    }
    class ReferenceViewModel
    {
        public string Reference { get; set; }
    }

    class TokenViewModel
    {
        public string Status { get; set; }
        public string Token { get; set; }
        public string TokenTransaction { get; set; }
    }
}
