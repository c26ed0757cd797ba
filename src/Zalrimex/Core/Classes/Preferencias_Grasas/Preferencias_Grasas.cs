/*
 * Holds a Clave-keyed entry with a text description, and a paging wrapper that carries one page of
 * entries and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Preferencias_Grasas
{
    public class Preferencias_Grasas
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Preferencias_GrasasPagingModel
    {
        public List<Preferencias_Grasas> Preferencias_Grasass { get; set; }
        public int RowCount { get; set; }
    }
}
