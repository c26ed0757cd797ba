using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Caracteristicas_Ingrediente
{
    public class Detalle_Caracteristicas_Ingrediente
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// This is plain text, not an id paired with an object like the references in other detail
        /// rows.
        /// </summary>
        public string Caracteristica_combo { get; set; }
        public string Descripcion_texto { get; set; }
    }

    public class Detalle_Caracteristicas_IngredientePagingModel
    {
        public List<Detalle_Caracteristicas_Ingrediente> Detalle_Caracteristicas_Ingredientes { get; set; }
        public int RowCount { get; set; }
    }
}
