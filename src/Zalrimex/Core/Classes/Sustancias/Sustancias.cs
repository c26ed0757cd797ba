/*
 * Defines a record keyed by int Clave with a text Descripcion, plus a paging model that returns a
 * list of these records along with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Sustancias
{
    public class Sustancias
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class SustanciasPagingModel
    {
        public List<Sustancias> Sustanciass { get; set; }
        public int RowCount { get; set; }
    }
}
