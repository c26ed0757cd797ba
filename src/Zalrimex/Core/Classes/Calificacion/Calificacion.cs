using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Calificacion
{
    public class Calificacion
    {
        /// <summary>
        /// Clave is the primary key; an unset value stays at the int default of 0.
        /// </summary>
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class CalificacionPagingModel
    {
        public List<Calificacion> Calificacions { get; set; }
        public int RowCount { get; set; }
    }
}
