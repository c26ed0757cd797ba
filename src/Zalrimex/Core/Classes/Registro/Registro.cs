/*
 * Holds a Clave-keyed entry with a description, and a paging wrapper that pairs one page of
 * entries with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Registro
{
    public class Registro
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class RegistroPagingModel
    {
        public List<Registro> Registros { get; set; }
        public int RowCount { get; set; }
    }
}
