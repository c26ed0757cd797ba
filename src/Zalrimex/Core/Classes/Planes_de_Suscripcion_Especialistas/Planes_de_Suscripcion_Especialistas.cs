/*
 * Holds only a Folio primary key with no other data, plus a paging wrapper that pairs one page of
 * these records with a separately set row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Planes_de_Suscripcion_Especialistas
{
    public class Planes_de_Suscripcion_Especialistas
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Planes_de_Suscripcion_EspecialistasPagingModel
    {
        public List<Planes_de_Suscripcion_Especialistas> Planes_de_Suscripcion_Especialistass { get; set; }
        public int RowCount { get; set; }
    }
}
