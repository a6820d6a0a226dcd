/*
 * Unit tests check small helpers. They cover host details taken from a URL, two reversible string
 * ciphers, parsing of a connection string, code incrementing, pagination HTML and a reversible
 * text transform. Each test is a separate xUnit Fact with no shared state. The cipher tests check
 * only that text changes and comes back, never the exact cipher text.
 */
using TaldaRia.Domain.Models.Shared;
using Xunit;

namespace Enterprise.Tests
{
    public class SmallLibrariesTests
    {
        [Fact]
        public void Information_data_gives_ip_name_and_port_of_a_url_with_a_port()
        {
            var data = new ManagerPC.Information().data("http://localhost:8085/Servicio/Version");
            Assert.Equal("8085", data["port"]);
            // The URL host is localhost, so the expected name is this machine's host name in upper
            // case.
            Assert.Equal(System.Net.Dns.GetHostName().ToUpper(), data["name"]);
            Assert.True(data.ContainsKey("ip"));
        }

        [Fact]
        public void Encryptor_dataDecrypt_opens_what_dataEncrypt_made_with_the_same_key()
        {
            // The test passes the same key string to both calls.
            string key = "0123456789abcdef0123456789abcdef";
            string cipher = encryptor.encryptor.dataEncrypt("mesero 7", key);
            Assert.NotEqual("mesero 7", cipher);
            Assert.Equal("mesero 7", encryptor.encryptor.dataDecrypt(cipher, key));
        }

        [Fact]
        public void Encryptor_dataEncrypt_without_a_client_key_uses_the_built_in_key_that_keyDecrypt_opens()
        {
            // No key argument is given here, so only keyDecrypt can be expected to reverse the
            // result.
            string cipher = encryptor.encryptor.dataEncrypt("llave 9");
            Assert.NotEqual("", cipher);
            Assert.Equal("llave 9", encryptor.encryptor.keyDecrypt(cipher));
        }

        [Fact]
        public void ConnectionStringSettings_keeps_an_equals_sign_inside_a_value()
        {
            // The password contains '=', so each pair must be split only at its first '=' to give
            // "p=q".
            var settings = ConnectionStringSettings.ConvertToDatabaseSettings("Server=a;Database=b;User Id=c;Password=p=q;");
            Assert.Equal("p=q", settings.Password);
            Assert.Equal("c", settings.UserName);
        }

        [Fact]
        public void GenerateCode_NextKey_keeps_the_width_of_a_zero_padded_number()
        {
            // The width of the digits is kept: "009" becomes "010", and "AB09" keeps its prefix
            // and gives "AB10".
            Assert.Equal("010", GenerateCode.NextKey("009"));
            Assert.Equal("AB10", GenerateCode.NextKey("AB09"));
            Assert.Equal("008", GenerateCode.NextKey("007"));
        }

        [Fact]
        public void PaginationHelper_marks_a_page_active_and_links_back_to_the_first_page()
        {
            // 3 pages: index 3 lies past the last one and is reset to 1.
            Assert.Contains("<li class='active'><a href='javascript:void(0)'>2</a></li>", PaginationHelper.Render(3, 10, 30).ToString());
            // 200 items at 10 per page make 20 pages, and index 1 is the second page, so
            // "Anterior" links to index 0.
            string second = PaginationHelper.Render(1, 10, 200).ToString();
            Assert.Contains("data-index='0'>Anterior</a>", second);
            // Index 19 is the last page, and labels are index plus one, so label 16 carries
            // data-index 15.
            string last = PaginationHelper.Render(19, 10, 200).ToString();
            Assert.Contains("data-index='15'>16</a>", last);
            Assert.DoesNotContain("...</li>", last);
            // With zero items the markup still has to hold value='0'.
            Assert.Contains("value='0'", PaginationHelper.Render(0, 10, 0).ToString());
        }

        [Fact]
        public void BaseConv_Desencripta_reverses_Encripta()
        {
            var accion = new baseConv.Accion();
            Assert.Equal("Mesa 12", accion.Desencripta(accion.Encripta("Mesa 12")));
        }
    }
}
