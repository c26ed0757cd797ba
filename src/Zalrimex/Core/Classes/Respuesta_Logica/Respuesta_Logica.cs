/*
 * A catalog row of an integer Clave key and a Descripcion text, plus a paging model that pairs a
 * list of rows with a separately set RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Respuesta_Logica
{
    public class Respuesta_Logica
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
    }

    public class Respuesta_LogicaPagingModel
    {
        public List<Respuesta_Logica> Respuesta_Logicas { get; set; }
        public int RowCount { get; set; }
    }
}
