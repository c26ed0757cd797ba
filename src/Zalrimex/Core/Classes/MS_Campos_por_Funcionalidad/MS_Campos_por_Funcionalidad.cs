/*
 * Links a Folio-keyed row to one Nombre_del_campo_en_MS record, whose Clave the nullable Campo
 * holds, next to that record's object; a paging wrapper adds a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Campos_por_Funcionalidad
{
    public class MS_Campos_por_Funcionalidad
    {
        [Key]
        public int Folio { get; set; }
        public int? Campo { get; set; }
        public Zalrimex.Core.Classes.Nombre_del_campo_en_MS.Nombre_del_campo_en_MS Campo_Nombre_del_campo_en_MS { get; set; }
    }

    public class MS_Campos_por_FuncionalidadPagingModel
    {
        public List<MS_Campos_por_Funcionalidad> MS_Campos_por_Funcionalidads { get; set; }
        public int RowCount { get; set; }
    }
}
