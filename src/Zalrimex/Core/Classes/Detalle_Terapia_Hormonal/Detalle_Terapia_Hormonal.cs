/*
 * Entity row holding a name and a dose as free text, plus a paging wrapper that pairs a list of
 * rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Terapia_Hormonal
{
    public class Detalle_Terapia_Hormonal
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre { get; set; }
        public string Dosis { get; set; }
    }

    public class Detalle_Terapia_HormonalPagingModel
    {
        public List<Detalle_Terapia_Hormonal> Detalle_Terapia_Hormonals { get; set; }
        public int RowCount { get; set; }
    }
}
