/*
 * Holds a Clave-keyed entry with a description, plus a paging wrapper that carries one page of
 * entries and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Preferencias_Sal
{
    public class Preferencias_Sal
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Preferencias_SalPagingModel
    {
        public List<Preferencias_Sal> Preferencias_Sals { get; set; }
        public int RowCount { get; set; }
    }
}
