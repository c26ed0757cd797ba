/*
 * Links a Folio-keyed row to one Planes_de_Suscripcion record, whose only field is its Folio key,
 * through the nullable Plan_de_Suscripcion key and a matching object; a paging wrapper adds a row
 * count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Suscripciones_Codigos_Referidos_Especialista
{
    public class MS_Suscripciones_Codigos_Referidos_Especialista
    {
        [Key]
        public int Folio { get; set; }
        public int? Plan_de_Suscripcion { get; set; }
        public Zalrimex.Core.Classes.Planes_de_Suscripcion.Planes_de_Suscripcion Plan_de_Suscripcion_Planes_de_Suscripcion { get; set; }
    }

    public class MS_Suscripciones_Codigos_Referidos_EspecialistaPagingModel
    {
        public List<MS_Suscripciones_Codigos_Referidos_Especialista> MS_Suscripciones_Codigos_Referidos_Especialistas { get; set; }
        public int RowCount { get; set; }
    }
}
