/*
 * Defines a record keyed by int Clave whose text is held in Nombre, plus a paging model that lists
 * these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipos_de_Descuento
{
    public class Tipos_de_Descuento
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre { get; set; }
    }

    public class Tipos_de_DescuentoPagingModel
    {
        public List<Tipos_de_Descuento> Tipos_de_Descuentos { get; set; }
        public int RowCount { get; set; }
    }
}
