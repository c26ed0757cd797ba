/*
 * Holds a Clave-keyed entry with a description, plus a paging wrapper that carries one page of
 * entries and a separately set row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Regimenes_Fiscales
{
    public class Regimenes_Fiscales
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Regimenes_FiscalesPagingModel
    {
        public List<Regimenes_Fiscales> Regimenes_Fiscaless { get; set; }
        public int RowCount { get; set; }
    }
}
