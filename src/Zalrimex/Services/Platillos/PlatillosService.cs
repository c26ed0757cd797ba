/*
 * Serves Platillos records through BaseService. It adds one query that keeps only the dishes
 * linked through MS_Dificultad_Platillos to any of a comma-separated set of difficulty folios.
 */
namespace Zalrimex.Services.Platillos
{
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using Zalrimex.Core.Classes.Platillos;
    using Zalrimex.Core.Data;

    public interface IPlatillosService
    {
        Platillos GetByKey(int Key, bool ConRelaciones = false);
        IList<Platillos> SelAll(bool ConRelaciones = false, string where = "", string order = "");
        IList<Platillos> SelAllComplete(bool ConRelaciones = false);
        PlatillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string Where = "", string order = "");
        int ListaSelAllCount(string where);
        int Insert(Platillos entity);
        int Update(Platillos entity);
        int Update_Datos_Generales(Platillos entity);
        bool Delete(int Key);
        IList<Platillos> SelAllCompleteForDificultad(bool ConRelaciones, string foliosDificultad);
    }

    public class PlatillosService : BaseService<Platillos, int>, IPlatillosService
    {
        public PlatillosService(IRepository<Platillos> repository) : base(repository)
        {
        }

        public PlatillosPagingModel ListaSelAll(int startRowIndex, int maximumRows, string where, string order)
        {
            return new PlatillosPagingModel { Platilloss = Pagina(startRowIndex, maximumRows, where, order) };
        }

        public IList<Platillos> SelAllCompleteForDificultad(bool ConRelaciones, string foliosDificultad)
        {
            // platillos con alguna de las dificultades (folios separados por coma) en MS_Dificultad_Platillos
            var folios = (foliosDificultad ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(f => (object)int.Parse(f.Trim())).ToArray();
            // A null, empty or comma-only string yields no folios and returns the unfiltered
            // SelAllComplete list. A blank or non-numeric entry such as "1, ,2" or "1,x" makes
            // int.Parse throw FormatException in the line above.
            if (folios.Length == 0)
                return SelAllComplete(ConRelaciones);
            // Each folio gets its own placeholder. For example, "3,5" produces IN (@p0, @p1) with
            // 3 and 5 as the values, in that order, and no ordering is requested. A repeated folio
            // only adds another equal value and does not change which dishes match.
            return repository.Select("EXISTS (SELECT 1 FROM MS_Dificultad_Platillos WHERE MS_Dificultad_Platillos.Platillo = Platillos.Folio"
                + " AND MS_Dificultad_Platillos.Dificultad IN (" + string.Join(", ", folios.Select((f, i) => "@p" + i)) + "))", "", ConRelaciones, folios);
        }
    }
}
