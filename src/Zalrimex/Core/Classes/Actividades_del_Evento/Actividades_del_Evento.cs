/*
 * Declares an entity that holds only an integer key, plus a paging model that carries a list of
 * these entities and a count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Actividades_del_Evento
{
    public class Actividades_del_Evento
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Actividades_del_EventoPagingModel
    {
        public List<Actividades_del_Evento> Actividades_del_Eventos { get; set; }
        /// <summary>
        /// RowCount is its own property and is not computed from the list, so it can differ from
        /// the list's length.
        /// </summary>
        public int RowCount { get; set; }
    }
}
