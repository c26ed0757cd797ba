/*
 * Holds a Clave-keyed entry whose only data is an Operador string, plus a paging wrapper with one
 * page and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Operadores
{
    public class Operadores
    {
        [Key]
        public int Clave { get; set; }
        public string Operador { get; set; }
    }

    public class OperadoresPagingModel
    {
        public List<Operadores> Operadoress { get; set; }
        public int RowCount { get; set; }
    }
}
