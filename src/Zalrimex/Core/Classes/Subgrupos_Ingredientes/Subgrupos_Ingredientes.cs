/*
 * Defines a record keyed by int Folio with a Nombre, a nullable int Clasificacion and a
 * Clasificacion_Ingredientes object, plus a paging model listing them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Subgrupos_Ingredientes
{
    public class Subgrupos_Ingredientes
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
        public int? Clasificacion { get; set; }
        /// <summary>
        /// A separate auto-property from Clasificacion, so assigning either one leaves the other
        /// unchanged.
        /// </summary>
        public Zalrimex.Core.Classes.Clasificacion_Ingredientes.Clasificacion_Ingredientes Clasificacion_Clasificacion_Ingredientes { get; set; }
    }

    public class Subgrupos_IngredientesPagingModel
    {
        public List<Subgrupos_Ingredientes> Subgrupos_Ingredientess { get; set; }
        public int RowCount { get; set; }
    }
}
