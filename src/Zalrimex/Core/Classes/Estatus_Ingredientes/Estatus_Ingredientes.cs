/*
 * Lookup row of a Clave key and a Descripcion text that Ingredientes points to through its Estatus
 * key, plus a paging wrapper with a list and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Ingredientes
{
    public class Estatus_Ingredientes
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_IngredientesPagingModel
    {
        public List<Estatus_Ingredientes> Estatus_Ingredientess { get; set; }
        public int RowCount { get; set; }
    }
}
