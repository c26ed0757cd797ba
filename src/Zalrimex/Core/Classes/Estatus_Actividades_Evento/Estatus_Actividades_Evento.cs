/*
 * Lookup row keyed by Folio with a Descripcion text, plus a paging wrapper holding a list of rows
 * and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Actividades_Evento
{
    public class Estatus_Actividades_Evento
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_Actividades_EventoPagingModel
    {
        public List<Estatus_Actividades_Evento> Estatus_Actividades_Eventos { get; set; }
        public int RowCount { get; set; }
    }
}
