/*
 * A Folio-keyed row holding two text fields, Semana and Semanas_del_mes, with no numeric type
 * enforced, plus a paging model carrying a list and RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Semanas_Planes
{
    public class Semanas_Planes
    {
        [Key]
        public int Folio { get; set; }
        public string Semana { get; set; }
        public string Semanas_del_mes { get; set; }
    }

    public class Semanas_PlanesPagingModel
    {
        public List<Semanas_Planes> Semanas_Planess { get; set; }
        public int RowCount { get; set; }
    }
}
