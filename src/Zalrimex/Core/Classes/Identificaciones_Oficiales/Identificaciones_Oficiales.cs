/*
 * Lookup row of a Clave key and a Descripcion text, plus a paging wrapper that holds a list of
 * these rows and an independent RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Identificaciones_Oficiales
{
    public class Identificaciones_Oficiales
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Identificaciones_OficialesPagingModel
    {
        public List<Identificaciones_Oficiales> Identificaciones_Oficialess { get; set; }
        public int RowCount { get; set; }
    }
}
