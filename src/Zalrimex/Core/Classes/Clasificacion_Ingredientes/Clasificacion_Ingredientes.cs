using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Clasificacion_Ingredientes
{
    public class Clasificacion_Ingredientes
    {
        /// <summary>
        /// Clave is the primary key and reads 0 on a newly constructed instance.
        /// </summary>
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Clasificacion_IngredientesPagingModel
    {
        public List<Clasificacion_Ingredientes> Clasificacion_Ingredientess { get; set; }
        public int RowCount { get; set; }
    }
}
