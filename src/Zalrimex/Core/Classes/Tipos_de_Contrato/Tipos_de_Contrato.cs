/*
 * Defines a record keyed by int Clave with a string Descripcion, and a paging model that carries a
 * list of them with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipos_de_Contrato
{
    public class Tipos_de_Contrato
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipos_de_ContratoPagingModel
    {
        public List<Tipos_de_Contrato> Tipos_de_Contratos { get; set; }
        public int RowCount { get; set; }
    }
}
