/*
 * Entity row holding two employee-number strings, an Activo text flag, and nullable keys to a
 * Spartan_User, a Planes_de_Suscripcion plan and an Estatus record, each beside its navigation
 * object; a paging wrapper pairs a list of rows with a separate RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Registro_Beneficiarios_Empresa
{
    public class Detalle_Registro_Beneficiarios_Empresa
    {
        [Key]
        public int Folio { get; set; }
        public string Numero_de_Empleado_Titular { get; set; }
        public string Numero_de_Empleado { get; set; }
        public int? Usuario { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_Spartan_User { get; set; }
        /// <summary>
        /// Activo is free text, not a bool, so its accepted values depend on whatever writes it.
        /// </summary>
        public string Activo { get; set; }
        public int? Suscripcion { get; set; }
        public Zalrimex.Core.Classes.Planes_de_Suscripcion.Planes_de_Suscripcion Suscripcion_Planes_de_Suscripcion { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus.Estatus Estatus_Estatus { get; set; }
    }

    public class Detalle_Registro_Beneficiarios_EmpresaPagingModel
    {
        public List<Detalle_Registro_Beneficiarios_Empresa> Detalle_Registro_Beneficiarios_Empresas { get; set; }
        public int RowCount { get; set; }
    }
}
