/*
 * Holds a Clave-keyed description with physical field and table names stored as text, plus a
 * paging wrapper; MS_Campos_por_Funcionalidad and MS_Roles_de_Usuario_Notificacion both hold
 * references to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Nombre_del_campo_en_MS
{
    public class Nombre_del_campo_en_MS
    {
        [Key]
        public int Clave { get; set; }
        public string Descripcion { get; set; }
        public string Nombre_Fisico_del_Campo { get; set; }
        public string Nombre_Fisico_de_la_Tabla { get; set; }
    }

    public class Nombre_del_campo_en_MSPagingModel
    {
        public List<Nombre_del_campo_en_MS> Nombre_del_campo_en_MSs { get; set; }
        public int RowCount { get; set; }
    }
}
