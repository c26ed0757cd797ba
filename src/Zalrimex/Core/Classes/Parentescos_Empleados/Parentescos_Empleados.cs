/*
 * Holds an entry with a description, keyed by Folio rather than Clave, plus a paging wrapper that
 * pairs one page with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Parentescos_Empleados
{
    public class Parentescos_Empleados
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Parentescos_EmpleadosPagingModel
    {
        public List<Parentescos_Empleados> Parentescos_Empleadoss { get; set; }
        public int RowCount { get; set; }
    }
}
