/*
 * Defines a record keyed by int Clave with a string Descripcion, plus a paging model in which a
 * list of these records is returned along with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_Frecuencia_Notificacion
{
    public class Tipo_Frecuencia_Notificacion
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_Frecuencia_NotificacionPagingModel
    {
        public List<Tipo_Frecuencia_Notificacion> Tipo_Frecuencia_Notificacions { get; set; }
        public int RowCount { get; set; }
    }
}
