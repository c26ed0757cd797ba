/*
 * Holds a text description keyed by Folio, and a paging wrapper that pairs one page of these
 * records with a row count set separately from the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Interpretacion_Calorias
{
    public class Interpretacion_Calorias
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Interpretacion_CaloriasPagingModel
    {
        public List<Interpretacion_Calorias> Interpretacion_Caloriass { get; set; }
        public int RowCount { get; set; }
    }
}
