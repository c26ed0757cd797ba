/*
 * Defines a record keyed by int Folio with a Descripcion string, and a paging model that lists
 * these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Rutina
{
    public class Tipo_de_Rutina
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_de_RutinaPagingModel
    {
        public List<Tipo_de_Rutina> Tipo_de_Rutinas { get; set; }
        public int RowCount { get; set; }
    }
}
