/*
 * Defines a record whose only member is its int Folio key, and a paging model pairing a list of
 * them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tiempos_de_Comida
{
    public class Tiempos_de_Comida
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Tiempos_de_ComidaPagingModel
    {
        public List<Tiempos_de_Comida> Tiempos_de_Comidas { get; set; }
        public int RowCount { get; set; }
    }
}
