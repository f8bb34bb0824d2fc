using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class BrandColorWsFixture : IDisposable
    {
        public readonly string Address = "http://127.0.0.1:" + StandIn.FreePort() + "/BrandColorWs.svc";
        readonly Process _server;

        public BrandColorWsFixture()
        {
            _server = StandIn.StartServer("BrandColorWs.exe", Address, "demo", "secret", "catalogue.xml");
        }

        public void Dispose()
        {
            StandIn.Stop(_server);
        }
    }

    public class BeltaVexTests : IClassFixture<BrandColorWsFixture>
    {
        const string Cyan = "00000000-0000-0000-0000-000000000101";
        const string Magenta = "00000000-0000-0000-0000-000000000102";
        const string ProcessFolder = "00000000-0000-0000-0000-000000000011";
        readonly string _address;

        public BeltaVexTests(BrandColorWsFixture service)
        {
            _address = service.Address;
        }

        string[] Run(params string[] args)
        {
            using (Process process = StandIn.Start("beltaVex.exe", args))
            {
                string output = process.StandardOutput.ReadToEnd();
                // Output is read to the end before WaitForExit, so a child that fills the pipe
                // buffer is not left blocked waiting for a reader.
                process.WaitForExit();
                // Splitting on both \r and \n with RemoveEmptyEntries treats \r\n and \n alike and
                // drops blank lines, so the indexes and Last() below count only non-empty lines.
                return output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        string[] RunAs(params string[] command)
        {
            return Run(new[] { _address, "demo", "secret" }.Concat(command).ToArray());
        }

        [Fact]
        public void StartErrors()
        {
            // No arguments at all give START_ERROR 1, while an address on a port other than the
            // fixture's gives START_ERROR 2. Credentials with no command give ERROR 1, and the
            // unknown switch /x gives ERROR 3.
            Assert.Equal(new[] { "START_ERROR 1" }, Run());
            Assert.Equal(new[] { "START_ERROR 2" }, Run("http://127.0.0.1:" + StandIn.FreePort() + "/BrandColorWs.svc", "demo", "secret", "/t"));
            Assert.Equal(new[] { "ERROR 1" }, RunAs());
            Assert.Equal(new[] { "ERROR 3" }, RunAs("/x"));
        }

        [Fact]
        public void TestChecksThatUserAndPasswordWereGiven()
        {
            Assert.Equal(new[] { "SUCCESS 0" }, RunAs("TEST"));
            // The same /t request that needs credentials fails with ERROR 3 when user and password
            // are empty strings.
            Assert.Equal(new[] { "ERROR 3" }, Run(_address, "", "", "/t"));
        }

        [Fact]
        public void SetUserNeedsUserAndPassword()
        {
            Assert.Equal(new[] { "SUCCESS 0" }, RunAs("SET_USER", "other", "pass"));
            // /u with only a user name gives ERROR 1, the same code as a missing command.
            Assert.Equal(new[] { "ERROR 1" }, RunAs("/u", "other"));
        }

        [Fact]
        public void StandardTreeIsWrittenAsXml()
        {
            string[] lines = RunAs("GET_STD_TREE");
            Assert.Equal("<Folder>", lines[0]);
            Assert.Contains("<Name>Spot colours</Name>", lines);
            Assert.Contains("<Name>Spot Red 50%</Name>", lines);
            Assert.Contains("<Lab>55 -37 -50</Lab>", lines);
            // The last two lines are the closing root tag followed by the status line.
            Assert.Equal(new[] { "</Folder>", "SUCCESS 0" }, lines.Skip(lines.Length - 2));

            // With ProcessFolder and depth 1, the output holds Spot colours but not Process
            // colours; with "-" as the folder and depth 1, Spot Red does not appear.
            lines = RunAs("/s", ProcessFolder, "1");
            Assert.Contains("<Name>Spot colours</Name>", lines);
            Assert.DoesNotContain("<Name>Process colours</Name>", lines);
            Assert.DoesNotContain("<Name>Spot Red</Name>", RunAs("/s", "-", "1"));
        }

        [Fact]
        public void BrandTreeIsWrittenAsXml()
        {
            string[] lines = RunAs("/b", "-", "-1");
            string xml = string.Join("\n", lines);
            // The status line is last, so the text up to the final newline is parsed as one XML
            // element. The & in the first Name must be escaped in the output for XElement.Parse to
            // accept it.
            Assert.Equal("Customers & partners", XElement.Parse(xml.Substring(0, xml.LastIndexOf('\n'))).Descendants("Name").First().Value);
            // The Type line must be directly followed by its Name line, since the lines were
            // joined with \n.
            Assert.Contains("<Type>Brand</Type>\n<Name>Acme</Name>", xml);
            Assert.Contains("<Type>Design</Type>\n<Name>Acme Box</Name>", xml);
            Assert.Contains("<Name>Acme Box Green</Name>", lines);
            Assert.Equal("SUCCESS 0", lines.Last());
        }

        [Fact]
        public void MeasuresAreWrittenAsXml()
        {
            string[] lines = RunAs("GET_MEASURES", Cyan);
            Assert.Equal(new[] { "<Standards>", "<Standard>", "<ID>" + Cyan + "</ID>", "<Sample>", "<Value>100</Value>" }, lines.Take(5));
            // Only these two Geometry lines may appear, and in this order.
            Assert.Equal(new[] { "<Geometry>D8</Geometry>", "<Geometry>G450</Geometry>" }, lines.Where(l => l.StartsWith("<Geometry>")));
            // The first spectrum line holds 31 space-separated values.
            Assert.Equal(31, lines.First(l => l.StartsWith("<Spectrum>")).Split(' ').Length);
            Assert.Equal("SUCCESS 0", lines.Last());

            // The German locale is set in this process's environment before RunAs starts beltaVex.
            // The expected "0.1937 0.2679" checks that the numbers keep decimal points rather than
            // commas.
            Environment.SetEnvironmentVariable("LC_ALL", "de_DE.UTF-8");
            try
            {
                Assert.StartsWith("<Spectrum>0.1937 0.2679 ", RunAs("/m", Cyan).First(l => l.StartsWith("<Spectrum>")));
            }
            finally
            {
                // Cleared in finally, so later tests in the same process don't inherit the locale
                // even when the assertion fails.
                Environment.SetEnvironmentVariable("LC_ALL", null);
            }
        }

        [Theory]
        [InlineData("ERROR 3", "/s", "not-a-guid")]
        [InlineData("ERROR 3", "/b", "-", "deep")]
        [InlineData("ERROR 4", "/s", "00000000-0000-0000-0000-000000000999")]
        [InlineData("ERROR 1", "/m")]
        [InlineData("ERROR 3", "/m", Cyan, "not-a-guid")]
        [InlineData("ERROR 4", "/m", Cyan, Magenta)]
        public void CommandErrors(string expected, params string[] command)
        {
            // Only the status line is compared. ERROR 3 follows an argument that cannot be parsed,
            // ERROR 1 a missing one, and ERROR 4 a request the service turns down, such as a
            // folder not in the catalogue.
            Assert.Equal(expected, RunAs(command).Last());
        }

        [Fact]
        public void WrongPasswordFailsTheCall()
        {
            Assert.Equal(new[] { "ERROR 4" }, Run(_address, "demo", "wrong", "/b"));
        }
    }
}
