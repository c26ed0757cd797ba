/*
 * Entity with only a Folio key, plus a paging wrapper holding a list of them and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Eventos
{
    public class Eventos
    {
        [Key]
        public int Folio { get; set; }
    }

    public class EventosPagingModel
    {
        public List<Eventos> Eventoss { get; set; }
        public int RowCount { get; set; }
    }
}
