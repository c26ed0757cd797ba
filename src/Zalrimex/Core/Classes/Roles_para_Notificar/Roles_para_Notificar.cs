/*
 * Each row keys a nullable Rol id by Folio and carries a Tipo_Paciente object for that id, and
 * nothing here keeps the two in step. A paging wrapper adds a list with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Roles_para_Notificar
{
    public class Roles_para_Notificar
    {
        [Key]
        public int Folio { get; set; }
        public int? Rol { get; set; }
        public Zalrimex.Core.Classes.Tipo_Paciente.Tipo_Paciente Rol_Tipo_Paciente { get; set; }
    }

    public class Roles_para_NotificarPagingModel
    {
        public List<Roles_para_Notificar> Roles_para_Notificars { get; set; }
        public int RowCount { get; set; }
    }
}
