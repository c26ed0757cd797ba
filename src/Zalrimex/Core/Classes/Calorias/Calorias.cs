using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Calorias
{
    public class Calorias
    {
        [Key]
        public int Clave { get; set; }
        /// <summary>
        /// Cantidad is a string rather than a number, so sums or comparisons need parsing first.
        /// </summary>
        public string Cantidad { get; set; }
    }

    public class CaloriasPagingModel
    {
        public List<Calorias> Caloriass { get; set; }
        public int RowCount { get; set; }
    }
}
