/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that holds a list of
 * rows and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Eventos
{
    public class Estatus_Eventos
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_EventosPagingModel
    {
        public List<Estatus_Eventos> Estatus_Eventoss { get; set; }
        public int RowCount { get; set; }
    }
}
