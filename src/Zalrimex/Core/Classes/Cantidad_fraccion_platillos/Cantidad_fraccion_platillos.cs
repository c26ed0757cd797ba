using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Cantidad_fraccion_platillos
{
    public class Cantidad_fraccion_platillos
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// Any numeric value is kept as text here and is neither checked nor parsed.
        /// </summary>
        public string Cantidad { get; set; }
    }

    public class Cantidad_fraccion_platillosPagingModel
    {
        public List<Cantidad_fraccion_platillos> Cantidad_fraccion_platilloss { get; set; }
        public int RowCount { get; set; }
    }
}
