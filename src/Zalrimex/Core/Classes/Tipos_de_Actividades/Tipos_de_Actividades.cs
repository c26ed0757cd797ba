/*
 * Defines a record keyed by int Folio with a string Descripcion, and a paging model in which a
 * list of them travels with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipos_de_Actividades
{
    public class Tipos_de_Actividades
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipos_de_ActividadesPagingModel
    {
        public List<Tipos_de_Actividades> Tipos_de_Actividadess { get; set; }
        public int RowCount { get; set; }
    }
}
