/*
 * Lookup row for a state name linked to a Pais record through a nullable Folio_Pais key and its
 * object, plus a paging wrapper with a list and a RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Estado
{
    public class Estado
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre_del_Estado { get; set; }
        public int? Folio_Pais { get; set; }
        public Zalrimex.Core.Classes.Pais.Pais Folio_Pais_Pais { get; set; }
    }

    public class EstadoPagingModel
    {
        public List<Estado> Estados { get; set; }
        public int RowCount { get; set; }
    }
}
