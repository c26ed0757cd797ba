/*
 * Defines a record keyed by int Clave with a string Descripcion, and a paging model that pairs a
 * list of these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Notificacion
{
    public class Tipo_de_Notificacion
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_de_NotificacionPagingModel
    {
        public List<Tipo_de_Notificacion> Tipo_de_Notificacions { get; set; }
        public int RowCount { get; set; }
    }
}
