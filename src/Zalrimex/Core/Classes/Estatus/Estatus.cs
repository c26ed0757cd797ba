/*
 * Lookup row of a Clave key and a Descripcion text that several entities point to through their
 * Estatus keys, plus a paging wrapper with a list and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus
{
    public class Estatus
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class EstatusPagingModel
    {
        public List<Estatus> Estatuss { get; set; }
        public int RowCount { get; set; }
    }
}
