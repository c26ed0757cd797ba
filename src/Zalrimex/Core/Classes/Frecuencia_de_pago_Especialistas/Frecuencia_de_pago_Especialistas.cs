/*
 * Lookup row of a Clave key with its text in a Nombre column, plus a paging wrapper that pairs a
 * list of these rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Frecuencia_de_pago_Especialistas
{
    public class Frecuencia_de_pago_Especialistas
    {
        [Key]
        public int Clave { get; set; }
        public string Nombre { get; set; }
    }

    public class Frecuencia_de_pago_EspecialistasPagingModel
    {
        public List<Frecuencia_de_pago_Especialistas> Frecuencia_de_pago_Especialistass { get; set; }
        public int RowCount { get; set; }
    }
}
