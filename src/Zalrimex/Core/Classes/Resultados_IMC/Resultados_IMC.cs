/*
 * A dated result row keyed by Folio whose IMC value and Estatus are both stored as text, so
 * numeric use needs parsing, plus a paging wrapper with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Resultados_IMC
{
    public class Resultados_IMC
    {
        [Key]
        public int Folio { get; set; }
        public DateTime? Fecha { get; set; }
        public string IMC { get; set; }
        public string Estatus { get; set; }
    }

    public class Resultados_IMCPagingModel
    {
        public List<Resultados_IMC> Resultados_IMCs { get; set; }
        public int RowCount { get; set; }
    }
}
