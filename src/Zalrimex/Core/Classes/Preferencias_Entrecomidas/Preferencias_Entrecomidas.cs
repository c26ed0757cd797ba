/*
 * Holds a Clave-keyed entry with a description, plus a paging wrapper that pairs one page of
 * entries with a row count set apart from the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Preferencias_Entrecomidas
{
    public class Preferencias_Entrecomidas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Preferencias_EntrecomidasPagingModel
    {
        public List<Preferencias_Entrecomidas> Preferencias_Entrecomidass { get; set; }
        public int RowCount { get; set; }
    }
}
