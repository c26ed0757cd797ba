using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Bebidas
{
    public class Bebidas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class BebidasPagingModel
    {
        /// <summary>
        /// The list is null until assigned; check it before iterating.
        /// </summary>
        public List<Bebidas> Bebidass { get; set; }
        public int RowCount { get; set; }
    }
}
