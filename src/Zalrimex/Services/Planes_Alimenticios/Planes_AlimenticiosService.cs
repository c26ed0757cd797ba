/*
 * Adds PDF output to the usual Planes_Alimenticios service: a plan is rendered from the
 * Spartan_Format whose Object_Name is Planes_Alimenticios, then either saved to a folder or mailed
 * as an attachment. GuardaFormat and SenEmailFormat both get the bytes from the private Documento,
 * which reads the format table and passes the DefaultConnection string to IGeneratePDFService.
 * Listing and CRUD members come from BaseService.
 */
namespace Zalrimex.Services.Planes_Alimenticios
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using Zalrimex.Core.Classes.Planes_Alimenticios;
    using Zalrimex.Core.Classes.Spartan_Format;
    using Zalrimex.Core.Data;
    using Zalrimex.Core.Exceptions.Service;
    using Zalrimex.Services.GeneratePDF;

    public interface IPlanes_AlimenticiosService
    {
        Planes_Alimenticios GetByKey(int Key, bool ConRelaciones = false);
        IList<Planes_Alimenticios> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Planes_Alimenticios> SelAllComplete(bool ConRelaciones = false);
        Planes_AlimenticiosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Planes_Alimenticios entity);
        int Update(Planes_Alimenticios entity);
        int Update_Datos_Generales(Planes_Alimenticios entity);
        bool Delete(int Key);
        string GuardaFormat(int id, string folder);
        bool SenEmailFormat(int id, string to, string subject, string body);
    }

    public class Planes_AlimenticiosService : BaseService<Planes_Alimenticios, int>, IPlanes_AlimenticiosService
    {
        /// <summary>
        /// Queried again for every generated document, because no format is cached here.
        /// </summary>
        private readonly IRepository<Spartan_Format> formatos;
        private readonly IGeneratePDFService generatePdf;

        public Planes_AlimenticiosService(IRepository<Planes_Alimenticios> repository, IRepository<Spartan_Format> formatos, IGeneratePDFService generatePdf) : base(repository)
        {
            this.formatos = formatos;
            this.generatePdf = generatePdf;
        }

        /// <summary>
        /// El documento del plan: su Spartan_Format (el de Planes_Alimenticios) llenado con el plan id, en PDF
        /// </summary>
        private byte[] Documento(int id, string imgDirectory)
        {
            // Planes_Alimenticios is bound to @p0 and FormatId is the requested order, so if
            // several formats match, the first row returned for that order is used.
            var formato = formatos.Select("Object_Name = @p0", "FormatId", false, "Planes_Alimenticios").FirstOrDefault();
            if (formato == null)
                throw new ServiceException("No hay formato para Planes_Alimenticios", null);
            // The plan id travels as its decimal text, so 42 becomes "42". An absent
            // DefaultConnection entry makes the indexer yield null, and this line throws before
            // any PDF is generated.
            return generatePdf.GeneratePDF(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString, formato.FormatId, id.ToString(), imgDirectory);
        }

        public string GuardaFormat(int id, string folder)
        {
            // For id 42 the name is Plan_Alimenticio_42.pdf.
            string nombre = "Plan_Alimenticio_" + id + ".pdf";
            // CreateDirectory does nothing when the folder already exists, so repeated saves work,
            // and WriteAllBytes overwrites an earlier file of the same name.
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, nombre), Documento(id, folder));
            // Returns only the slash-prefixed file name, for example /Plan_Alimenticio_42.pdf, not
            // the folder path.
            return "/" + nombre;
        }

        public bool SenEmailFormat(int id, string to, string subject, string body)
        {
            // servidor SMTP y remitente: system.net/mailSettings de Web.config
            using (var mensaje = new MailMessage { Subject = subject, Body = body })
            using (var cliente = new SmtpClient())
            {
                // The recipient is added before the PDF is built, so a null, empty or malformed
                // address throws here without querying formats.
                mensaje.To.Add(to);
                // Uses the application base directory as the image directory. Disposing the
                // message also disposes this attachment and its stream.
                mensaje.Attachments.Add(new Attachment(new MemoryStream(Documento(id, AppDomain.CurrentDomain.BaseDirectory)), "Plan_Alimenticio_" + id + ".pdf", "application/pdf"));
                try
                {
                    cliente.Send(mensaje);
                    return true;
                }
                catch (SmtpException)
                {
                    // Only SMTP send failures become false. A missing format's ServiceException
                    // and any other error reach the caller.
                    return false;
                }
            }
        }

        public Planes_AlimenticiosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new Planes_AlimenticiosPagingModel { Planes_Alimenticioss = Pagina(startRowIndex, maximumRows, where, order) };
        }
    }
}
