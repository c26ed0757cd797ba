/*
 * Holds a Clave-keyed drink range with a water flag, a quantity, a unit and a description, all as
 * strings, plus a paging wrapper with one page and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Rango_Consumo_Bebidas
{
    public class Rango_Consumo_Bebidas
    {
        [Key]
        public int Clave { get; set; }
        public string Es_agua { get; set; }
        public string Cantidad { get; set; }
        public string Unidad_de_Medida { get; set; }
        public string Descripcion { get; set; }
    }

    public class Rango_Consumo_BebidasPagingModel
    {
        public List<Rango_Consumo_Bebidas> Rango_Consumo_Bebidass { get; set; }
        public int RowCount { get; set; }
    }
}
