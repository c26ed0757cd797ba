/*
 * Defines a record whose only member is its int Folio key, plus a paging model that pairs a list
 * of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Unidades_de_Medida
{
    public class Unidades_de_Medida
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Unidades_de_MedidaPagingModel
    {
        public List<Unidades_de_Medida> Unidades_de_Medidas { get; set; }
        public int RowCount { get; set; }
    }
}
