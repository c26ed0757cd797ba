/*
 * Links a Folio-keyed row to one Calorias record through a nullable key and its matching object,
 * with a paging wrapper for one page and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Calorias
{
    public class MS_Calorias
    {
        [Key]
        public int Folio { get; set; }
        public int? Calorias { get; set; }
        public Zalrimex.Core.Classes.Calorias.Calorias Calorias_Calorias { get; set; }
    }

    public class MS_CaloriasPagingModel
    {
        public List<MS_Calorias> MS_Caloriass { get; set; }
        public int RowCount { get; set; }
    }
}
