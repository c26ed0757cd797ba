/*
 * Links a Folio-keyed row to one Categorias_de_platillos record through the nullable Categoria key
 * and its matching object, plus a paging wrapper with one page and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Padecimientos
{
    public class MS_Padecimientos
    {
        [Key]
        public int Folio { get; set; }
        public int? Categoria { get; set; }
        public Zalrimex.Core.Classes.Categorias_de_platillos.Categorias_de_platillos Categoria_Categorias_de_platillos { get; set; }
    }

    public class MS_PadecimientosPagingModel
    {
        public List<MS_Padecimientos> MS_Padecimientoss { get; set; }
        public int RowCount { get; set; }
    }
}
