/*
 * Defines a record keyed by int Clave with a string Descripcion, and a paging model that returns a
 * list of them alongside RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Tarjeta
{
    public class Tipo_de_Tarjeta
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_de_TarjetaPagingModel
    {
        public List<Tipo_de_Tarjeta> Tipo_de_Tarjetas { get; set; }
        public int RowCount { get; set; }
    }
}
