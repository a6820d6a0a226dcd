/*
 * Example caller of 007 WalletRenraVel: it does the point-of-sale program's part. The settings
 * (LoyaltyUrlDefault, IsDemo, PathProd/PathDemo, AppKeyDefault) come from this program's config,
 * App.config -> WalletExample.exe.config. Each PointOfSale method is one thing the till does and
 * returns the JSON the library answered; Main runs them once against the loyalty service.
 * It is a MarshalByRefObject so a host can run it in an AppDomain with another config.
 * "setup" writes the config's <userSettings> where Mono reads them (see Main).
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using WalletRenraVel;

namespace WalletExample
{
    public class PointOfSale : MarshalByRefObject
    {
        /// <summary>The till's control number, sent with every call.</summary>
        public string ControlNumber = "NS-000123";

        public string Mode() => new TokenCash().GetMode();

        // ---- Mobile wallet (TokenCash) ----

        public string WalletSignIn(string account, string apiKey) =>
            new TokenCash().GetAuthentication(account, apiKey, ControlNumber);

        /// <summary>Asks for the payment of a ticket and prints its QR code for the customer: [payment, QR file].</summary>
        public string[] WalletCharge(string authorization, string ticket, int register, decimal amount, string folder)
        {
            var wallet = new TokenCash();
            string payment = wallet.RequestPayment(authorization, ticket, register, amount, ControlNumber);
            string token = (string)JObject.Parse(payment)["Token"];
            return new[] { payment, string.IsNullOrEmpty(token) ? "" : wallet.CreateCodeForTicket(folder, token) };
        }

        public string WalletPayments(string authorization, string token, string transaction, int register) =>
            new TokenCash().GetPayments(authorization, token, transaction, register, DateTime.Now.ToString("yyyyMMddHHmmss"), ControlNumber);

        /// <summary>Creates a coupon and prints it as a barcode: [coupon, barcode file].</summary>
        public string[] WalletCoupon(string authorization, string ticket, int register, decimal amount, string folder)
        {
            var wallet = new TokenCash();
            string coupon = wallet.CreateCoupon(authorization, ticket, register, amount, ControlNumber);
            string code = (string)JObject.Parse(coupon)["Coupon"];
            return new[] { coupon, string.IsNullOrEmpty(code) ? "" : wallet.CreateCodeForTicket(folder, code, 2) };
        }

        // ---- Points loyalty (Tuki); token is the Token of TukiSignIn ----

        public string TukiSignIn(string user, string password) => new Tuki(ControlNumber).GenerateToken(user, password);

        /// <summary>Looks a card up and affiliates it when it is new: [verify, affiliate or "", verify].</summary>
        public string[] TukiMember(string token, string card)
        {
            var tuki = new Tuki(ControlNumber);
            string first = tuki.VerifyAfiliateUse(token, card);
            string affiliate = (int)JObject.Parse(first)["Status"] == 1 ? "" : tuki.AfiliateUser(token, card);
            return new[] { first, affiliate, tuki.VerifyAfiliateUse(token, card) };
        }

        /// <summary>Closes a ticket for a card: [ticket points, visit points, balance].</summary>
        public string[] TukiEarn(string token, string card, decimal amount, string ticket)
        {
            var tuki = new Tuki(ControlNumber);
            return new[]
            {
                tuki.AddPoints(token, card, Text(amount), ticket),
                tuki.AddVisitPoints(token, card),
                tuki.GetAfiliatedPoints(token, card)
            };
        }

        /// <summary>Points for a ticket without a card, claimed later by the customer.</summary>
        public string TukiTicketPoints(string token, string ticket, decimal amount) =>
            new Tuki(ControlNumber).AddTicketPoints(token, ticket, Text(amount));

        /// <summary>Pays with points: an amount, or a reward when idReward is given.</summary>
        public string TukiPay(string token, string card, decimal amount, string idReward = null)
        {
            var tuki = new Tuki(ControlNumber);
            return idReward == null ? tuki.PayAfiliatedPoints(token, card, Text(amount)) : tuki.PayReward(token, card, idReward);
        }

        /// <summary>Confirms what customers pre-approved in their app for a ticket: [pays, confirmations..., rewards, confirmations...].</summary>
        public string[] TukiPreApproved(string token, string ticket)
        {
            var tuki = new Tuki(ControlNumber);
            var answers = new System.Collections.Generic.List<string>();
            string pays = tuki.GetPreprovedPays(token, ticket);
            answers.Add(pays);
            foreach (var item in JObject.Parse(pays)["Items"] ?? new JArray())
                answers.Add(tuki.ConfirmPayPreapproved(token, (string)item["idPrePay"]));
            string rewards = tuki.GetPreapprovedRewards(token, ticket);
            answers.Add(rewards);
            foreach (var item in JObject.Parse(rewards)["Items"] ?? new JArray())
                answers.Add(tuki.ConfirmPreapprovedReward(token, (string)item["id"]));
            return answers.ToArray();
        }

        /// <summary>Adds a reward to the catalogue, then lists: [insert, all, the card's, welcome].</summary>
        public string[] TukiRewards(string token, string card, string name, int points, string sku)
        {
            var tuki = new Tuki(ControlNumber);
            return new[]
            {
                tuki.InsertReward(token, name, points.ToString(CultureInfo.InvariantCulture), sku, name),
                tuki.GetRewards(token),
                tuki.GetAffiliatedRewards(token, card),
                tuki.GetWelcomeRewards(token)
            };
        }

        /// <summary>Prints the ticket's loyalty QR with the commerce's ids: [commerce info, QR file].</summary>
        public string[] TukiTicketCode(string token, string folder, decimal amount, string ticket, string table)
        {
            var tuki = new Tuki(ControlNumber);
            string info = tuki.GetCommerceInfo(token);
            var data = JObject.Parse(info)["Data"];
            if (data == null)
                return new[] { info, "" };
            return new[] { info, tuki.GenerateTicketCode(token, folder, (string)data["idCommerce"], (string)data["idBranch"], Text(amount), ticket, table) };
        }

        public string TukiImage(string url, string folder) => new Tuki(ControlNumber).DownloadImage(url, folder);

        static string Text(decimal amount) => amount.ToString(CultureInfo.InvariantCulture);

        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "setup")
            {
                // Mono 6.8 reads <userSettings> not from the exe config but from the user-level file
                // <local data>/<company>/<domain>_Url_<SHA-1 of the exe's URL>/user.config.
                Assembly exe = Assembly.GetEntryAssembly();
                string hash = string.Concat(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(exe.EscapedCodeBase)).Select(b => b.ToString("x2")));
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    exe.GetCustomAttribute<AssemblyCompanyAttribute>().Company, AppDomain.CurrentDomain.FriendlyName + "_Url_" + hash);
                Directory.CreateDirectory(dir);
                var config = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                new XDocument(new XElement("configuration", config.Root.Element("userSettings"))).Save(Path.Combine(dir, "user.config"));
                Console.WriteLine(Path.Combine(dir, "user.config"));
                return;
            }
            var pos = new PointOfSale();
            string folder = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
            Console.WriteLine("Mode: " + pos.Mode());

            string signIn = pos.WalletSignIn("ACC-001", "api-key");
            Console.WriteLine(signIn);
            string authorization = (string)JObject.Parse(signIn)["Authorization"];
            string[] charge = pos.WalletCharge(authorization, "T-1001", 1, 250.50m, folder);
            Console.WriteLine(string.Join(Environment.NewLine, charge));
            var payment = JObject.Parse(charge[0]);
            Console.WriteLine(pos.WalletPayments(authorization, (string)payment["Token"], (string)payment["Transaction"], 1));
            Console.WriteLine(string.Join(Environment.NewLine, pos.WalletCoupon(authorization, "T-1001", 1, 250.50m, folder)));

            string token = (string)JObject.Parse(pos.TukiSignIn("caja1", "secreto"))["Token"];
            Console.WriteLine("Tuki token: " + token);
            foreach (var answers in new[]
            {
                pos.TukiMember(token, "4000123412341234"),
                pos.TukiEarn(token, "4000123412341234", 480m, "T-1001"),
                new[] { pos.TukiTicketPoints(token, "T-1002", 120m), pos.TukiPay(token, "4000123412341234", 20m) },
                pos.TukiRewards(token, "4000123412341234", "Postre", 10, "SKU-POSTRE"),
                pos.TukiPreApproved(token, "T-1001"),
                pos.TukiTicketCode(token, folder, 480m, "T-1001", "5")
            })
                Console.WriteLine(string.Join(Environment.NewLine, answers));
        }
    }
}
