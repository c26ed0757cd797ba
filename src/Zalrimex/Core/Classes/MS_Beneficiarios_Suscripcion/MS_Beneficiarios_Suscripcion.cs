/*
 * Links a Folio-keyed row to a Tipo_Paciente record through the nullable Beneficiario key and its
 * matching object, plus a paging wrapper that holds one page of links and a row count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.MS_Beneficiarios_Suscripcion
{
    public class MS_Beneficiarios_Suscripcion
    {
        [Key]
        public int Folio { get; set; }
        public int? Beneficiario { get; set; }
        public Zalrimex.Core.Classes.Tipo_Paciente.Tipo_Paciente Beneficiario_Tipo_Paciente { get; set; }
    }

    public class MS_Beneficiarios_SuscripcionPagingModel
    {
        public List<MS_Beneficiarios_Suscripcion> MS_Beneficiarios_Suscripcions { get; set; }
        public int RowCount { get; set; }
    }
}
