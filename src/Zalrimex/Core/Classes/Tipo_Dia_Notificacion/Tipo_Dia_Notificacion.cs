/*
 * Defines a record keyed by int Clave with a string Descripcion, and a paging model that holds a
 * list of these records beside an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_Dia_Notificacion
{
    public class Tipo_Dia_Notificacion
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_Dia_NotificacionPagingModel
    {
        public List<Tipo_Dia_Notificacion> Tipo_Dia_Notificacions { get; set; }
        public int RowCount { get; set; }
    }
}
