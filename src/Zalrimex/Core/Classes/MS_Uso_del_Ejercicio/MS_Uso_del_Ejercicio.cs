/*
 * Links a Folio-keyed row to one Tipo_de_Ejercicio_Rutina record through the nullable
 * Uso_del_Ejercicio key and its matching object, plus a paging wrapper with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Uso_del_Ejercicio
{
    public class MS_Uso_del_Ejercicio
    {
        [Key]
        public int Folio { get; set; }
        public int? Uso_del_Ejercicio { get; set; }
        public Zalrimex.Core.Classes.Tipo_de_Ejercicio_Rutina.Tipo_de_Ejercicio_Rutina Uso_del_Ejercicio_Tipo_de_Ejercicio_Rutina { get; set; }
    }

    public class MS_Uso_del_EjercicioPagingModel
    {
        public List<MS_Uso_del_Ejercicio> MS_Uso_del_Ejercicios { get; set; }
        public int RowCount { get; set; }
    }
}
