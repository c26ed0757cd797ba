/*
 * Defines a record keyed by int Clave with a string Descripcion, plus a paging model whose list of
 * these records comes with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipos_de_Incidencias
{
    public class Tipos_de_Incidencias
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipos_de_IncidenciasPagingModel
    {
        public List<Tipos_de_Incidencias> Tipos_de_Incidenciass { get; set; }
        public int RowCount { get; set; }
    }
}
