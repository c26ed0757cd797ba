/*
 * Entity with only its Folio key and no other data, plus a paging wrapper holding a list of them
 * and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_de_Ingredientes
{
    public class Detalle_de_Ingredientes
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Detalle_de_IngredientesPagingModel
    {
        public List<Detalle_de_Ingredientes> Detalle_de_Ingredientess { get; set; }
        public int RowCount { get; set; }
    }
}
