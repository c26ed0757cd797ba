/*
 * Holds only a Folio key, plus a paging wrapper that pairs one page with a row count;
 * MS_Suscripciones_Codigos_Referidos_Especialista references this type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Planes_de_Suscripcion
{
    public class Planes_de_Suscripcion
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Planes_de_SuscripcionPagingModel
    {
        public List<Planes_de_Suscripcion> Planes_de_Suscripcions { get; set; }
        public int RowCount { get; set; }
    }
}
