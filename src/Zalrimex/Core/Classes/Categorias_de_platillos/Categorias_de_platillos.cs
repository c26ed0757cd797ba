using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Categorias_de_platillos
{
    /// <summary>
    /// Carries just its Folio key; code reading other columns through this type gets none.
    /// </summary>
    public class Categorias_de_platillos
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Categorias_de_platillosPagingModel
    {
        public List<Categorias_de_platillos> Categorias_de_platilloss { get; set; }
        public int RowCount { get; set; }
    }
}
