/*
 * Turns one database record into a document. GenerateHTML reads a stored HTML template and its
 * table name, loads the record by its key over a single connection, fills the field markers with
 * the record's values and prefixes relative image paths with ImgDirectory. GeneratePDF passes that
 * HTML to Pdf, which draws only lines of text and images, breaking lines at block tags.
 */
namespace Zalrimex.Services.GeneratePDF
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using PdfSharpCore.Drawing;
    using PdfSharpCore.Pdf;
    using Zalrimex.Core.Exceptions.Service;

    public interface IGeneratePDFService
    {
        byte[] GeneratePDF(string connectionString, int idFormat, string RecordId, string ImgDirectory);
        string GenerateHTML(string connectionString, int idFormat, string RecordId, string ImgDirectory);
    }

    /// <summary>
    /// Llena el formato (Spartan_Format) con el registro de la tabla para la que es: FLD[Columna] toma el valor
    /// de la columna y las imágenes relativas se buscan en ImgDirectory. GeneratePDF dibuja ese HTML en un PDF.
    /// </summary>
    public class GeneratePDFService : IGeneratePDFService
    {
        /// <summary>
        /// Group 1 is the column name inside a marker, so FLD[Nombre] yields Nombre.
        /// </summary>
        private static readonly Regex Campo = new Regex(@"FLD\[([^\]]+)\]");
        /// <summary>
        /// Group 1 keeps the tag up to the opening quote of src and group 2 holds the path, so only
        /// the path is replaced.
        /// </summary>
        private static readonly Regex Imagen = new Regex(@"(<img\b[^>]*\bsrc\s*=\s*[""'])([^""']*)", RegexOptions.IgnoreCase);

        public string GenerateHTML(string connectionString, int idFormat, string RecordId, string ImgDirectory)
        {
            // el proveedor es el de la cadena de Web.config que tenga ese texto
            string tabla, html;
            var entrada = ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>().FirstOrDefault(c => c.ConnectionString == connectionString);
            // Falls back to System.Data.SqlClient when no configured entry has exactly this text
            // or its ProviderName is empty.
            using (var connection = DbProviderFactories.GetFactory(entrada != null && !string.IsNullOrEmpty(entrada.ProviderName) ? entrada.ProviderName : "System.Data.SqlClient").CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                using (var reader = Comando(connection, "SELECT Object_Name, Format_Html FROM Spartan_Format WHERE FormatId = @p0", idFormat).ExecuteReader())
                {
                    if (!reader.Read())
                        throw new ServiceException("No existe el formato " + idFormat, null);
                    tabla = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    html = reader.IsDBNull(1) ? "" : reader.GetString(1);
                }

                // For table Formas_de_Pago this resolves
                // Zalrimex.Core.Classes.Formas_de_Pago.Formas_de_Pago from the Zalrimex.Core
                // assembly.
                var entidad = Type.GetType("Zalrimex.Core.Classes." + tabla + "." + tabla + ", Zalrimex.Core");
                if (entidad == null)
                    throw new ServiceException("El formato " + idFormat + " es para " + tabla + ", que no es una tabla", null);
                // The first property marked with KeyAttribute names the key column; First throws
                // if no property is marked.
                var llave = entidad.GetProperties().First(p => p.IsDefined(typeof(System.ComponentModel.DataAnnotations.KeyAttribute)));
                // Unwraps int? to int because Convert.ChangeType cannot convert to a Nullable
                // type; a RecordId such as "abc" for an int key throws here.
                var tipo = Nullable.GetUnderlyingType(llave.PropertyType) ?? llave.PropertyType;
                using (var reader = Comando(connection, "SELECT * FROM " + tabla + " WHERE " + llave.Name + " = @p0", Convert.ChangeType(RecordId, tipo)).ExecuteReader())
                {
                    if (!reader.Read())
                        throw new ServiceException("No existe el registro " + RecordId + " de " + tabla, null);
                    // Values are keyed by column name ignoring case, with DBNull stored as an
                    // empty string; ToDictionary throws if two names collide under that
                    // comparison.
                    var valores = Enumerable.Range(0, reader.FieldCount).ToDictionary(i => reader.GetName(i), i => reader.IsDBNull(i) ? "" : Convert.ToString(reader.GetValue(i)), StringComparer.OrdinalIgnoreCase);
                    // Known markers get the HTML-encoded value, so A&B becomes A&amp;B; unknown
                    // markers stay as written.
                    html = Campo.Replace(html, m => valores.ContainsKey(m.Groups[1].Value) ? WebUtility.HtmlEncode(valores[m.Groups[1].Value]) : m.Value);
                }
            }
            // Absolute URIs and rooted paths are kept. With ImgDirectory C:\img, a src of logo.png
            // becomes C:\img\logo.png, and a null ImgDirectory leaves the path unchanged.
            return Imagen.Replace(html, m => Uri.IsWellFormedUriString(m.Groups[2].Value, UriKind.Absolute) || Path.IsPathRooted(m.Groups[2].Value)
                ? m.Value : m.Groups[1].Value + Path.Combine(ImgDirectory ?? "", m.Groups[2].Value));
        }

        public byte[] GeneratePDF(string connectionString, int idFormat, string RecordId, string ImgDirectory)
        {
            return Pdf(GenerateHTML(connectionString, idFormat, RecordId, ImgDirectory));
        }

        private static IDbCommand Comando(IDbConnection connection, string sql, object valor)
        {
            var cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            var p = cmd.CreateParameter();
            p.ParameterName = "@p0";
            p.Value = valor;
            cmd.Parameters.Add(p);
            return cmd;
        }

        /// <summary>
        /// Dibuja el HTML en páginas carta: el texto por renglones (br, p, div, h, tr, li los cortan) y las imágenes
        /// </summary>
        private static byte[] Pdf(string html)
        {
            var documento = new PdfDocument();
            var fuente = new XFont("DejaVu Sans", 11);
            const double margen = 40;
            PdfPage pagina = null;
            XGraphics g = null;
            double y = 0;
            // Opens a page when none exists yet, or when a block of height alto would cross the
            // bottom margin, then restarts y at the top margin. On a 792-point page, y 745 plus
            // alto 13 exceeds 752, so a new page starts.
            Action<double> espacio = alto =>
            {
                if (g == null || y + alto > pagina.Height - margen)
                {
                    pagina = documento.AddPage();
                    g = XGraphics.FromPdfPage(pagina);
                    y = margen;
                }
            };
            var renglon = "";
            // Wraps the buffered text to the width between the margins. The trailing null flushes
            // the last line, and a word wider than that width gets a line of its own without being
            // split.
            Action escribe = () =>
            {
                var palabras = renglon.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                renglon = "";
                var linea = "";
                foreach (var palabra in palabras.Concat(new string[] { null }))
                {
                    espacio(fuente.Height);
                    if (palabra != null && (linea.Length == 0 || g.MeasureString(linea + " " + palabra, fuente).Width <= pagina.Width - 2 * margen))
                    {
                        linea = linea.Length == 0 ? palabra : linea + " " + palabra;
                        continue;
                    }
                    if (linea.Length > 0)
                    {
                        g.DrawString(linea, fuente, XBrushes.Black, new XPoint(margen, y + fuente.Height));
                        y += fuente.Height * 1.3;
                    }
                    linea = palabra ?? "";
                }
            };
            // Splits the HTML into three kinds of token: img tags with a src (group 1), other tags
            // (groups 2 and 3), and runs of text.
            foreach (Match m in Regex.Matches(html, @"<img\b[^>]*\bsrc\s*=\s*[""']([^""']*)[""'][^>]*>|<(/?)(\w+)[^>]*>|[^<]+", RegexOptions.IgnoreCase))
            {
                if (m.Groups[1].Success)
                {
                    escribe();
                    using (var imagen = XImage.FromFile(m.Groups[1].Value))
                    {
                        espacio(0);
                        // Caps the width at the usable width and keeps the aspect ratio, so an 800
                        // by 400 point image on a 515-point area becomes 515 by 257.5.
                        double ancho = Math.Min(imagen.PointWidth, pagina.Width - 2 * margen), alto = imagen.PointHeight * ancho / imagen.PointWidth;
                        espacio(alto);
                        g.DrawImage(imagen, margen, y, ancho, alto);
                        y += alto + fuente.Height * 0.5;
                    }
                }
                else if (m.Groups[3].Success)
                {
                    // Opening and closing forms of these tags both break the line; other tags,
                    // such as span, are dropped and their text runs on.
                    if (Regex.IsMatch(m.Groups[3].Value, "^(br|p|div|h[1-6]|tr|li|table)$", RegexOptions.IgnoreCase))
                        escribe();
                }
                else
                    renglon += WebUtility.HtmlDecode(m.Value);
            }
            escribe();
            espacio(0);
            using (var salida = new MemoryStream())
            {
                documento.Save(salida);
                return salida.ToArray();
            }
        }
    }
}
