/*
 * Links a Folio-keyed row to one Nombre_del_campo_en_MS record, whose Clave the nullable
 * Nombre_del_Campo holds, next to that record's object, plus a paging wrapper with a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Roles_de_Usuario_Notificacion
{
    public class MS_Roles_de_Usuario_Notificacion
    {
        [Key]
        public int Folio { get; set; }
        public int? Nombre_del_Campo { get; set; }
        public Zalrimex.Core.Classes.Nombre_del_campo_en_MS.Nombre_del_campo_en_MS Nombre_del_Campo_Nombre_del_campo_en_MS { get; set; }
    }

    public class MS_Roles_de_Usuario_NotificacionPagingModel
    {
        public List<MS_Roles_de_Usuario_Notificacion> MS_Roles_de_Usuario_Notificacions { get; set; }
        public int RowCount { get; set; }
    }
}
