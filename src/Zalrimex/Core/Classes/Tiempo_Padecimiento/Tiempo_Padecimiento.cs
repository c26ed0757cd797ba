/*
 * Defines a record keyed by int Clave with a string Descripcion, plus a paging model whose list of
 * records is returned together with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tiempo_Padecimiento
{
    public class Tiempo_Padecimiento
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tiempo_PadecimientoPagingModel
    {
        public List<Tiempo_Padecimiento> Tiempo_Padecimientos { get; set; }
        public int RowCount { get; set; }
    }
}
