/*
 * Links a Folio-keyed row to one Caracteristicas_platillo record through the nullable
 * Caracteristicas key and its matching object, plus a paging wrapper that holds one page and a row
 * count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Caracteristicas_Platillo
{
    public class MS_Caracteristicas_Platillo
    {
        [Key]
        public int Folio { get; set; }
        public int? Caracteristicas { get; set; }
        public Zalrimex.Core.Classes.Caracteristicas_platillo.Caracteristicas_platillo Caracteristicas_Caracteristicas_platillo { get; set; }
    }

    public class MS_Caracteristicas_PlatilloPagingModel
    {
        public List<MS_Caracteristicas_Platillo> MS_Caracteristicas_Platillos { get; set; }
        public int RowCount { get; set; }
    }
}
