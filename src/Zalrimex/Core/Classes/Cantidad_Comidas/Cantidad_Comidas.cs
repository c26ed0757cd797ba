using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Cantidad_Comidas
{
    public class Cantidad_Comidas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Cantidad_ComidasPagingModel
    {
        /// <summary>
        /// The property name is the type name plus "s", even where that doubles the final letter.
        /// </summary>
        public List<Cantidad_Comidas> Cantidad_Comidass { get; set; }
        public int RowCount { get; set; }
    }
}
