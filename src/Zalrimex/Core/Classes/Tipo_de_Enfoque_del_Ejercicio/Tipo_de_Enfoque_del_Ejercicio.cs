/*
 * Defines a record keyed by int Folio with a string Descripcion, plus a paging model in which a
 * list of these records comes with an int RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Tipo_de_Enfoque_del_Ejercicio
{
    public class Tipo_de_Enfoque_del_Ejercicio
    {
        [Key]
        public int Folio { get; set; }
        public string Descripcion { get; set; }
    }

    public class Tipo_de_Enfoque_del_EjercicioPagingModel
    {
        public List<Tipo_de_Enfoque_del_Ejercicio> Tipo_de_Enfoque_del_Ejercicios { get; set; }
        public int RowCount { get; set; }
    }
}
