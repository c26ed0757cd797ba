/*
 * Holds a text description keyed by Folio, and a paging wrapper that carries one page of these
 * records and a separately set row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Interpretacion_consumo_de_agua
{
    public class Interpretacion_consumo_de_agua
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Interpretacion_consumo_de_aguaPagingModel
    {
        public List<Interpretacion_consumo_de_agua> Interpretacion_consumo_de_aguas { get; set; }
        public int RowCount { get; set; }
    }
}
