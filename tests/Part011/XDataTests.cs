/*
 * Two tests reach into the data library. One reads an INI file through IniProfiler; the other runs
 * SqlParser's non-public lexer through reflection and checks each token's text, span and kind.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using DorsaRia.XData;
using Xunit;

namespace Enterprise.Tests
{
    public class XDataTests
    {
        [Fact]
        public void IniProfiler_reads_a_key_of_its_own_section_without_case_and_quotes()
        {
            string path = Path.Combine(Path.GetTempPath(), "t011_" + Guid.NewGuid().ToString("N") + ".ini");
            // The file holds another section with the same key, a comment line, spaces around the
            // key and quotes around the value.
            File.WriteAllText(path, "[Otra]\nServidor=no\n\n[SoftRestaurant]\n; comentario\n servidor = \"127.0.0.1,1433\" \nBase=sr10\n", Encoding.Default);
            try
            {
                var ini = new IniProfiler(path);
                // Section and key match without regard to case, spaces and quotes are stripped,
                // and the Otra section's Servidor is not read.
                Assert.Equal("127.0.0.1,1433", ini.IniReadValue("softrestaurant", "Servidor"));
                Assert.Equal("sr10", ini.IniReadValue("SoftRestaurant", "base"));
                // A missing key and a missing file both give an empty string.
                Assert.Equal("", ini.IniReadValue("SoftRestaurant", "Usuario"));
                Assert.Equal("", new IniProfiler(path + ".none").IniReadValue("SoftRestaurant", "Base"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        // The rewrite (SqlParser.RewriteEncryptedQuery) replaces the span GetStart()..GetEnd() of each column token and
        // tells columns, AS and separators apart by GetKind(); its hidden strings keep the rest from running here.
        [Fact]
        public void SqlParser_token_list_gives_spans_texts_and_kinds_the_rewrite_relies_on()
        {
            Assembly xdata = typeof(DataManager).Assembly;
            // GetUninitializedObject runs no constructor, so only the lexer method executes.
            object parser = FormatterServices.GetUninitializedObject(xdata.GetType("DorsaRia.XData.SqlParser"));
            MethodInfo analyze = parser.GetType().GetMethod("cmdLexicalAnalyze", BindingFlags.Instance | BindingFlags.NonPublic);
            // TokenState is looked up without a namespace.
            Type tokenState = xdata.GetType("TokenState");
            Func<object, string, object> get = (t, name) => tokenState.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(t, null);

            // The expected list shows the block comment and whitespace dropped, [propina] kept
            // whole with its brackets, and >= as one token.
            string sql = "SELECT c.total AS t, [propina]\n  FROM cheques c /* x */ WHERE c.total >= 10;";
            var tokens = ((IEnumerable)analyze.Invoke(parser, new object[] { sql })).Cast<object>().ToList();

            Assert.Equal(new[] { "SELECT", "c", ".", "total", "AS", "t", ",", "[propina]", "FROM", "cheques", "c", "WHERE", "c", ".", "total", ">=", "10", ";" },
                tokens.Select(t => (string)get(t, "GetText")).ToArray());
            foreach (object t in tokens)
            {
                // The end is exclusive: SELECT spans 0 to 6, and Substring(0, 6) gives it back.
                int start = (int)get(t, "GetStart"), end = (int)get(t, "GetEnd");
                Assert.Equal(get(t, "GetText"), sql.Substring(start, end - start));
            }
            Func<int, int> kind = i => Convert.ToInt32(get(tokens[i], "GetKind"));
            // Kinds are pinned by value: total, [propina] and cheques share 171, AS has 201, the
            // closing semicolon has 306, and SELECT differs from the first three.
            Assert.Equal(171, kind(3));
            Assert.Equal(201, kind(4));
            Assert.Equal(171, kind(7));
            Assert.Equal(171, kind(9));
            Assert.Equal(306, kind(17));
            Assert.NotEqual(171, kind(0));
        }
    }
}
