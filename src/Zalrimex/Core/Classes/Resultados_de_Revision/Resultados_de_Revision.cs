/*
 * A result row holding only a Nombre text keyed by Folio, plus a paging model that pairs a list of
 * rows with an independently set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Resultados_de_Revision
{
    public class Resultados_de_Revision
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
    }

    public class Resultados_de_RevisionPagingModel
    {
        public List<Resultados_de_Revision> Resultados_de_Revisions { get; set; }
        public int RowCount { get; set; }
    }
}
