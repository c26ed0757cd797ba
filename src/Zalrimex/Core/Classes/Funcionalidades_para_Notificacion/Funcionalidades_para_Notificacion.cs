/*
 * Entity carrying only its Folio key and no other data, plus a paging wrapper that holds a list of
 * these and an independent RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Funcionalidades_para_Notificacion
{
    public class Funcionalidades_para_Notificacion
    {
        [Key]
        public int Folio { get; set; }
    }

    public class Funcionalidades_para_NotificacionPagingModel
    {
        public List<Funcionalidades_para_Notificacion> Funcionalidades_para_Notificacions { get; set; }
        public int RowCount { get; set; }
    }
}
