/*
 * Each test builds a PosHost, which copies the point-of-sale executable into a fresh temp folder
 * with its config pointed at an in-process LoyaltyServer. The host runs the exe's setup step in a
 * new AppDomain and then creates a PointOfSale there. Tests call PointOfSale's wallet and Tuki
 * methods, which answer with JSON strings or arrays of them plus image paths. They parse these
 * with JObject and check both the answers and the server's recorded Calls, with their paths,
 * headers and queries. Some tests first shape the server's Members, pre-approved lists or Payments
 * answer, and disposing the host removes the server, the folder and the settings left behind.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using LoyaltyServiceStandIn;
using Newtonsoft.Json.Linq;
using WalletExample;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Runs the 007 example (the point-of-sale program's part) in its own AppDomain as the program
    /// runs: a copy of its exe, with WalletExample.exe.config beside it pointed at a loyalty-service
    /// stand-in on a free port, is the domain's entry assembly, and its "setup" has first written
    /// the config's &lt;userSettings&gt; into the user-level file that Mono reads them from.
    /// A fresh domain per test also starts the library's once-per-process address lookup anew.
    /// </summary>
    sealed class PosHost : IDisposable
    {
        /// <summary>
        /// Created as the field initialises, before the constructor body, so its BaseUrl is known
        /// when the config is rewritten.
        /// </summary>
        public readonly LoyaltyServer Server = new LoyaltyServer();
        public readonly PointOfSale Pos;
        /// <summary>
        /// A fresh GUID keeps hosts apart. The folder's last name also names the AppDomain, and
        /// Dispose finds this host's user settings by that name.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "t007_" + Guid.NewGuid().ToString("N"));
        readonly AppDomain domain;

        public PosHost(Func<string, string> editConfig = null)
        {
            // The directory of the test assembly's file, where WalletExample.exe and its config
            // sit. It also stays the domain's ApplicationBase, so dependencies load from there.
            string dir = Path.GetDirectoryName(new Uri(typeof(PosHost).Assembly.CodeBase).LocalPath);
            string exe = Path.Combine(Directory.CreateDirectory(Folder).FullName, "WalletExample.exe");
            File.Copy(Path.Combine(dir, "WalletExample.exe"), exe);
            string text = File.ReadAllText(Path.Combine(dir, "WalletExample.exe.config"));
            // editConfig sees the text before the address swap, so an edit near the address still
            // reaches the server. For example, "5080/</value>" changed to "5080/default/</value>"
            // becomes BaseUrl followed by default/.
            File.WriteAllText(exe + ".config", (editConfig == null ? text : editConfig(text)).Replace("http://127.0.0.1:5080/", Server.BaseUrl));
            // ConfigurationFile points the domain at the edited copy, not at the config beside the
            // test assembly.
            domain = AppDomain.CreateDomain(Path.GetFileName(Folder), null, new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = exe + ".config" });
            // Main runs with setup before the PointOfSale is created, so the settings are written
            // before any call on it.
            domain.ExecuteAssembly(exe, new[] { "setup" });
            Pos = (PointOfSale)domain.CreateInstanceFromAndUnwrap(exe, typeof(PointOfSale).FullName);
        }

        /// <summary>
        /// Signs in to Tuki with fixed till credentials and returns the answer's Token field, which
        /// the Tuki tests pass to every later call.
        /// </summary>
        public string TukiToken() => (string)JObject.Parse(Pos.TukiSignIn("caja1", "secreto"))["Token"];

        public void Dispose()
        {
            // Mono 6.8 can abort the whole process while unloading a domain: it is left to the process end.
            Server.Dispose();
            // Deleting the folder also removes the exe copy and any images a test left there.
            Directory.Delete(Folder, true);
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WalletExample");
            // Only directories named with this host's folder name followed by _Url_ are removed,
            // so other hosts' settings stay.
            foreach (string user in Directory.GetDirectories(settings, Path.GetFileName(Folder) + "_Url_*"))
                Directory.Delete(user, true);
        }
    }

    public class WalletTests
    {
        const string Card = "4000123412341234";

        static JObject J(string json) => JObject.Parse(json);

        [Fact]
        public void Calls_go_to_the_address_and_app_keys_that_the_configuration_endpoint_gives()
        {
            // LoyaltyUrlDefault leads nowhere useful, so only the endpoint's MainPath can answer.
            using (var host = new PosHost(c => c.Replace("5080/</value>", "5080/default/</value>")))
            {
                // calls[0] must be the configuration request under loyalty/prod. Each Single also
                // proves the wallet and Tuki endpoints were called exactly once, with AppKeys[0]
                // and AppKeys[1] as their AuthorizedApp.
                Assert.Equal(1, (int)J(host.Pos.WalletSignIn("ACC-1", "key"))["Status"]);
                Assert.False(string.IsNullOrEmpty(host.TukiToken()));
                var calls = host.Server.Calls;
                Assert.Equal("loyalty/prod", calls[0].Path);
                var wallet = calls.Single(c => c.Path == "api/TokenCash/GetAuthentication").Headers;
                var tuki = calls.Single(c => c.Path == "api/Tuki/GenerateToken").Headers;
                Assert.Equal(host.Server.AppKeys[0].ToString(), wallet["AuthorizedApp"]);
                Assert.Equal(host.Server.AppKeys[1].ToString(), tuki["AuthorizedApp"]);
                Assert.Equal("Productivo", wallet["Mode"]);
                Assert.Equal("NS-000123", tuki["NumeroControlNS"]);
            }
        }

        [Fact]
        public void Without_the_configuration_endpoint_calls_fall_back_to_LoyaltyUrlDefault_and_the_default_keys()
        {
            // IsDemo picks PathDemo, which answers 404; PathProd would have answered.
            using (var host = new PosHost(c => c.Replace("<value>False</value>", "<value>True</value>").Replace("loyalty/demo", "missing")))
            {
                // The edit turns every False value in the config into True and renames the demo
                // path to missing, so the configuration request gets nothing. The two recorded
                // calls then show the sign-in going straight to GetAuthentication with Guid.Empty
                // as AuthorizedApp and Mode Demo.
                Assert.Equal("Demo", host.Pos.Mode());
                Assert.Equal(1, (int)J(host.Pos.WalletSignIn("ACC-1", "key"))["Status"]);
                Assert.Equal(new[] { "missing", "api/TokenCash/GetAuthentication" }, host.Server.Calls.Select(c => c.Path));
                Assert.Equal(Guid.Empty.ToString(), host.Server.Calls[1].Headers["AuthorizedApp"]);
                Assert.Equal("Demo", host.Server.Calls[1].Headers["Mode"]);
            }
        }

        [Fact]
        public void A_wallet_charge_prints_its_QR_and_stays_unpaid_until_the_customer_pays()
        {
            using (var host = new PosHost())
            {
                string auth = (string)J(host.Pos.WalletSignIn("ACC-1", "key"))["Authorization"];
                // WalletCharge answers with the payment JSON and the path of a QR image saved into
                // the given folder. The path joins folder and token with a backslash, as the
                // method builds it, and the image must be 350 by 350.
                string[] charge = host.Pos.WalletCharge(auth, "T-1", 2, 150.25m, host.Folder);
                var payment = J(charge[0]);
                string token = (string)payment["Token"], transaction = (string)payment["Transaction"];
                Assert.Equal(host.Folder + "\\" + token + ".jpg", charge[1]);
                using (var qr = new Bitmap(charge[1]))
                    Assert.Equal(new Size(350, 350), qr.Size);
                File.Delete(charge[1]);

                // Before any payment the answer is Status 1 with Pays as an empty string.
                var unpaid = J(host.Pos.WalletPayments(auth, token, transaction, 2));
                Assert.Equal(1, (int)unpaid["Status"]);
                Assert.Equal("", (string)unpaid["Pays"]);

                // Test-only billing answer: the customer paid the request in full.
                host.Server.Payments = r => new[] { new { r.Amount, FeeAmount = 0m, TipAmount = 10m, r.Reference, r.Token, CashRegister = r.CashRegisterNumber } };
                // With Payments echoing the request, the next query returns the charged 150.25 and
                // the 10 tip, and Pays[0] holds the charge's reference T-1 and register 2.
                var paid = J(host.Pos.WalletPayments(auth, token, transaction, 2));
                Assert.Equal(150.25m, (decimal)paid["Amount"]);
                Assert.Equal(10m, (decimal)paid["TipAmount"]);
                Assert.Equal("T-1", (string)paid["Pays"][0]["Reference"]);
                Assert.Equal(2, (int)paid["Pays"][0]["CashRegister"]);
            }
        }

        [Fact]
        public void A_coupon_expires_on_a_24_hour_clock_and_prints_as_a_Code128_barcode_of_its_code()
        {
            using (var host = new PosHost())
            {
                string auth = (string)J(host.Pos.WalletSignIn("ACC-1", "key"))["Authorization"];
                string[] coupon = host.Pos.WalletCoupon(auth, "T-2", 1, 99m, host.Folder);
                // The expected expiry is today plus 30 days in dd/MM/yyyy at 23:59:59, a time on
                // the 24-hour clock.
                Assert.Equal(DateTime.Today.AddDays(30).ToString("dd/MM/yyyy") + " 23:59:59", (string)J(coupon[0])["ExpirationDate"]);
                using (var image = new Bitmap(coupon[1]))
                {
                    // ZXing must read the image back as Code 128, with text equal to the JSON's
                    // Coupon field.
                    var read = new ZXing.BarcodeReader().Decode(image);
                    Assert.Equal(ZXing.BarcodeFormat.CODE_128, read.BarcodeFormat);
                    Assert.Equal((string)J(coupon[0])["Coupon"], read.Text);
                }
                File.Delete(coupon[1]);
            }
        }

        [Fact]
        public void HTTP_errors_of_the_wallet_service_reach_the_caller_as_their_messages()
        {
            using (var host = new PosHost())
            {
                // An unknown session gives Status 3, and StartsWith lets more text follow the HTTP
                // error's message.
                var forbidden = J(host.Pos.WalletPayments("not-a-session", "1", "x", 1));
                Assert.StartsWith("Invalid authorization signature.", (string)forbidden["ErrorMessage"]);
                Assert.Equal(3, (int)forbidden["Status"]);

                string auth = (string)J(host.Pos.WalletSignIn("ACC-1", "key"))["Authorization"];
                // A valid session with an unknown token gets the service's message for an
                // unacceptable request.
                var unknown = J(host.Pos.WalletPayments(auth, "no-such-token", "x", 1));
                Assert.Equal("The request was unacceptable, often due to missing a required parameter.", (string)unknown["ErrorMessage"]);
            }
        }

        [Fact]
        public void Values_with_reserved_characters_reach_the_service_as_typed()
        {
            using (var host = new PosHost())
            {
                // Sent raw, the space and the characters & # + = would change a query string. The
                // last recorded call's query shows both values arrived unchanged.
                Assert.Equal(1, (int)J(host.Pos.TukiSignIn("caja 1", "p&ss#+1=2"))["Status"]);
                var query = host.Server.Calls.Last().Query;
                Assert.Equal("caja 1", query["user"]);
                Assert.Equal("p&ss#+1=2", query["password"]);
            }
        }

        [Fact]
        public void A_new_card_is_affiliated_once_and_a_bad_token_gets_the_services_reason()
        {
            using (var host = new PosHost())
            {
                string token = host.TukiToken();
                // For a new card TukiMember answers three times: Status 2, then Status 1, then a
                // balance of 0 points. For a known card the first answer is Status 1 and the
                // second is empty.
                string[] first = host.Pos.TukiMember(token, Card);
                Assert.Equal(2, (int)J(first[0])["Status"]);
                Assert.Equal(1, (int)J(first[1])["Status"]);
                Assert.Equal(0, (int)J(first[2])["Points"]);
                string[] again = host.Pos.TukiMember(token, Card);
                Assert.Equal(1, (int)J(again[0])["Status"]);
                Assert.Equal("", again[1]);
                // A token the server rejects gets its message, Token no válido, in the first
                // answer.
                Assert.Equal("Token no válido", (string)J(host.Pos.TukiMember("stale", Card)[0])["Message"]);
            }
        }

        [Fact]
        public void Points_are_earned_per_ticket_and_visit_and_spent_on_pays_and_rewards()
        {
            using (var host = new PosHost())
            {
                string token = host.TukiToken();
                host.Pos.TukiMember(token, Card);
                // A 480 ticket earns 48 points, and the visit brings the balance to 53. Ticket T-9
                // again is refused with Status 2 yet still adds 5, giving 58.
                string[] earn = host.Pos.TukiEarn(token, Card, 480m, "T-9");
                Assert.Equal(48, (int)J(earn[0])["Points"]);
                Assert.Equal(48, (int)J(earn[0])["CurrentPoints"]);
                Assert.Equal(1, (int)J(earn[1])["Status"]);
                Assert.Equal(53, (int)J(earn[2])["CurrentPoints"]);
                Assert.Equal(2, (int)J(host.Pos.TukiEarn(token, Card, 480m, "T-9")[0])["Status"]);
                // Points for ticket T-10 are not tied to the card and leave it at 58, as the next
                // pay shows.
                Assert.Equal(1, (int)J(host.Pos.TukiTicketPoints(token, "T-10", 120m))["Status"]);

                // The refused second ticket still counted a visit: 58 points.
                Assert.Equal(38, (int)J(host.Pos.TukiPay(token, Card, 20m))["CurrentPoints"]);
                // Paying 20 leaves 38. The 30-point reward is then redeemed with a zero amount,
                // leaving 8, too few for another 20-point pay, which answers Puntos insuficientes.
                string reward = (string)J(host.Pos.TukiRewards(token, Card, "Postre", 30, "SKU-1")[0])["Reward"]["id"];
                Assert.Equal(8, (int)J(host.Pos.TukiPay(token, Card, 0m, reward))["CurrentPoints"]);
                Assert.Equal("Puntos insuficientes", (string)J(host.Pos.TukiPay(token, Card, 20m))["Message"]);
            }
        }

        [Fact]
        public void Preapproved_pays_and_rewards_of_a_ticket_are_listed_and_confirmed()
        {
            using (var host = new PosHost())
            {
                string token = host.TukiToken();
                // The card starts at 20 points. One pay of 12 and one reward of 5 belong to ticket
                // T-5, and the reward for T-6 must be left out.
                host.Server.Members[Card] = 20;
                host.Server.PreApprovedPays.Add(new PreApproved { idPrePay = 7, idUser = Card, points = 12, name = "Pago", folio = "T-5" });
                host.Server.PreApprovedRewards.Add(new PreApproved { id = 8, idUser = Card, points = 5, name = "Café", folio = "T-5" });
                host.Server.PreApprovedRewards.Add(new PreApproved { id = 9, idUser = Card, points = 5, name = "Otro", folio = "T-6" });

                // The four answers are the pays list, the pay confirmation, the rewards list and
                // the reward confirmation, in that order. Confirming both leaves 20 - 12 - 5 = 3
                // points.
                string[] answers = host.Pos.TukiPreApproved(token, "T-5");
                Assert.Equal(4, answers.Length);
                Assert.Equal(7, (int)J(answers[0])["Items"].Single()["idPrePay"]);
                Assert.Equal("Pago confirmado", (string)J(answers[1])["Message"]);
                Assert.Equal("Café", (string)J(answers[2])["Items"].Single()["name"]);
                Assert.Equal(1, (int)J(answers[3])["Status"]);
                Assert.Equal(3, host.Server.Members[Card]);
                // After confirmation nothing is pending, so every answer of a repeat call has an
                // empty Items.
                Assert.All(host.Pos.TukiPreApproved(token, "T-5"), a => Assert.Empty(J(a)["Items"]));
            }
        }

        [Fact]
        public void Rewards_are_inserted_and_listed_in_full_within_the_cards_reach_and_for_welcome()
        {
            using (var host = new PosHost())
            {
                string token = host.TukiToken();
                host.Pos.TukiMember(token, Card);
                host.Pos.TukiEarn(token, Card, 100m, "T-1");
                // A 0-point reward, Cafe, goes in first; its answer echoes the SKU and carries a
                // non-empty Code.
                string[] first = host.Pos.TukiRewards(token, Card, "Cafe", 0, "SKU-C");
                Assert.Equal("SKU-C", (string)J(first[0])["Reward"]["sku"]);
                Assert.False(string.IsNullOrEmpty((string)J(first[0])["Code"]));
                // The second insert's answers also list rewards: index 1 lists both, while indexes
                // 2 and 3 list only Cafe. At the rate the points test shows, the 100 ticket gave
                // the card 15 points, below Postre's 50.
                string[] lists = host.Pos.TukiRewards(token, Card, "Postre", 50, "SKU-P");
                Assert.Equal(new[] { "Cafe", "Postre" }, J(lists[1])["Rewards"].Select(r => (string)r["name"]));
                Assert.Equal(new[] { "Cafe" }, J(lists[2])["Rewards"].Select(r => (string)r["name"]));
                Assert.Equal(new[] { "Cafe" }, J(lists[3])["Rewards"].Select(r => (string)r["name"]));
            }
        }

        [Fact]
        public void The_ticket_QR_carries_the_commerce_ids_amount_ticket_and_table()
        {
            using (var host = new PosHost())
            {
                string[] code = host.Pos.TukiTicketCode(host.TukiToken(), host.Folder, 480.5m, "T-7", "12");
                Assert.Equal("Restaurante", (string)J(code[0])["Data"]["commerceName"]);
                using (var image = new Bitmap(code[1]))
                {
                    // The QR text is split on dashes, so ticket T-7 falls apart into T and 7. Part
                    // 2 varies and is skipped, and the rest must read 1, 1, 480.5, T, 7, 12.
                    string[] parts = new ZXing.BarcodeReader().Decode(image).Text.Split('-');
                    Assert.Equal(new[] { "1", "1", "480.5", "T", "7", "12" }, parts.Take(2).Concat(parts.Skip(3)));
                    // The file name is that varying part followed by ticket and table run
                    // together: T-7 and 12 give T-712.jpg.
                    Assert.Equal(host.Folder + "\\" + parts[2] + "T-712.jpg", code[1]);
                }
                File.Delete(code[1]);
            }
        }

        [Fact]
        public void A_reward_image_is_downloaded_into_the_folder_under_its_own_name()
        {
            using (var host = new PosHost())
            {
                // The image is saved under its URL's last segment, and the none.txt URL answers
                // with an empty string instead of a path.
                string image = host.Pos.TukiImage(host.Server.BaseUrl + "images/reward4.png", host.Folder);
                Assert.Equal(host.Folder + "\\reward4.png", image);
                using (var bitmap = new Bitmap(image))
                    Assert.Equal(64, bitmap.Width);
                File.Delete(image);
                Assert.Equal("", host.Pos.TukiImage(host.Server.BaseUrl + "images/none.txt", host.Folder));
            }
        }
    }
}
