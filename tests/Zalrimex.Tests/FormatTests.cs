/*
 * Integration tests for formats. One fills a Bancos format with two records and checks the HTML
 * and the PDF text. The other makes the meal plan's PDF, finds it under the site's Files folder
 * and finds the mail that carries it. PDF text is pulled with the pdftotext tool, which must be
 * installed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalrimex.Tests
{
    /// <summary>
    /// Formats (Spartan_Format) filled with a record, as HTML and PDF; the meal plan's document as a file and by
    /// e-mail to the SMTP stand-in of tests/data/smtp.sh (Maildir /tmp/zalrimex-mail), which .ci/run starts.
    /// </summary>
    public class FormatTests
    {
        /// <summary>
        /// Walks up from the test output folder to src/oAuth/WebApi, the site root whose Files
        /// folder the meal plan test reads.
        /// </summary>
        private static readonly string Site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../src/oAuth/WebApi"));
        // a 1x1 PNG
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");

        /// <summary>
        /// Writes the bytes to a temp file and runs pdftotext with "-" so the text comes out on
        /// standard output. The output is read to the end before waiting for exit, so a full output
        /// pipe cannot stall the process.
        /// </summary>
        private static string PdfText(byte[] pdf)
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, pdf);
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", file + " -") { RedirectStandardOutput = true, UseShellExecute = false });
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            return text;
        }

        [Fact]
        public void AFormatIsFilledWithEachRecordAsHtmlAndPdf()
        {
            var api = Api.SignedIn();
            // A unique folder for each run holds logo.png, so the img src rewrite can be checked
            // against a known path.
            string images = Path.Combine(Path.GetTempPath(), "zalrimex-img-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(images);
            File.WriteAllBytes(Path.Combine(images, "logo.png"), Png);
            string format = (string)api.Call(HttpMethod.Post, "api/Spartan_Format/Post", new JObject { ["Object_Name"] = "Bancos", ["Format_Html"] = "<h1>FLD[Nombre]</h1><p>Codigo FLD[Codigo]</p><img src=\"logo.png\"/>" });
            string uno = (string)api.Call(HttpMethod.Post, "api/Bancos/Post", new JObject { ["Nombre"] = "Norte & Sur", ["Codigo"] = "072" });
            string dos = (string)api.Call(HttpMethod.Post, "api/Bancos/Post", new JObject { ["Nombre"] = "Oriente", ["Codigo"] = "127" });
            string query = "?idFormat=" + format + "&ImgDirectory=" + Uri.EscapeDataString(images) + "&RecordId=";

            // The ampersand in the name comes out escaped as &amp;, and the relative img src
            // becomes the full path inside ImgDirectory.
            Assert.Equal("<h1>Norte &amp; Sur</h1><p>Codigo 072</p><img src=\"" + Path.Combine(images, "logo.png") + "\"/>", (string)api.Get("api/GeneratePDF/GenerateHtml" + query + uno));
            Assert.Contains("<h1>Oriente</h1><p>Codigo 127</p>", (string)api.Get("api/GeneratePDF/GenerateHtml" + query + dos));
            string text = PdfText(Convert.FromBase64String((string)api.Get("api/GeneratePDF/GeneratePdf" + query + dos)));
            Assert.Contains("Oriente", text);
            Assert.Contains("Codigo 127", text);

            // A format key with no row answers with this quoted message; the status is not
            // checked.
            Assert.Equal("\"No existe el formato 0\"", api.Send(HttpMethod.Get, "api/GeneratePDF/GenerateHtml?idFormat=0&RecordId=1&ImgDirectory=").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void TheMealPlanDocumentIsSavedAndMailed()
        {
            var api = Api.SignedIn();
            // The format is made only when no Planes_Alimenticios format exists, so reruns reuse
            // the first one.
            if (!api.Get("api/Spartan_Format/GetAll?where=" + Uri.EscapeDataString("Object_Name='Planes_Alimenticios'") + "&order=").Any())
                api.Call(HttpMethod.Post, "api/Spartan_Format/Post", new JObject { ["Object_Name"] = "Planes_Alimenticios", ["Format_Html"] = "<h1>Plan FLD[Folio]</h1><p>Semana FLD[Semana]</p>" });
            string plan = (string)api.Call(HttpMethod.Post, "api/Planes_Alimenticios/Post", new JObject { ["Semana"] = "12" });

            string url = (string)api.Get("api/Planes_Alimenticios/ObtenerFormato?id=" + plan);
            // The returned URL is relative, and the file itself must exist under the site's Files
            // folder.
            Assert.Equal("api/Planes_Alimenticios/ObtenerFormato/Files/Plan_Alimenticio_" + plan + ".pdf", url);
            Assert.Contains("Plan " + plan, PdfText(File.ReadAllBytes(Path.Combine(Site, "Files", "Plan_Alimenticio_" + plan + ".pdf"))));

            string subject = "Plan " + Guid.NewGuid();
            Assert.True((bool)api.Call(HttpMethod.Post, "api/Planes_Alimenticios/SenEmailFormat", new JObject { ["id"] = int.Parse(plan), ["to"] = "paciente@example.org", ["subject"] = subject, ["body"] = "Tu plan" }));
            // The subject holds a fresh Guid, so Single finds exactly this test's mail among
            // earlier ones in the Maildir new folder.
            string mail = Directory.GetFiles("/tmp/zalrimex-mail/new").Select(File.ReadAllText).Single(m => m.Contains("Subject: " + subject));
            Assert.Contains("To: paciente@example.org", mail);
            Assert.Contains("filename=Plan_Alimenticio_" + plan + ".pdf", mail);
        }
    }
}
