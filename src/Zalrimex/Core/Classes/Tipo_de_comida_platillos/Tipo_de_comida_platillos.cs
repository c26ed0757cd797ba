/*
 * Defines a record keyed by int Folio whose text is a string Tipo_de_comida, and a paging model
 * that pairs a list of these records with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_comida_platillos
{
    public class Tipo_de_comida_platillos
    {
        [Key]
        public int Folio { get; set; }
        public string Tipo_de_comida { get; set; }
    }

    public class Tipo_de_comida_platillosPagingModel
    {
        public List<Tipo_de_comida_platillos> Tipo_de_comida_platilloss { get; set; }
        public int RowCount { get; set; }
    }
}
