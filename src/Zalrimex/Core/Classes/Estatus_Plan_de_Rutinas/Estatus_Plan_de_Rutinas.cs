/*
 * Lookup row keyed by Folio rather than Clave, with a Descripcion text, plus a paging wrapper
 * holding a list and a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estatus_Plan_de_Rutinas
{
    public class Estatus_Plan_de_Rutinas
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Estatus_Plan_de_RutinasPagingModel
    {
        public List<Estatus_Plan_de_Rutinas> Estatus_Plan_de_Rutinass { get; set; }
        public int RowCount { get; set; }
    }
}
