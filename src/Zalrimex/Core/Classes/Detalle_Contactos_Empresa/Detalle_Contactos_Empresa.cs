using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Detalle_Contactos_Empresa
{
    public class Detalle_Contactos_Empresa
    {
        [Key]
        public int Folio { get; set; }
        public string Nombre_completo { get; set; }
        public string Correo { get; set; }
        public string Telefono { get; set; }
        /// <summary>
        /// Contacto_Principal, Acceso_al_Sistema and Recibe_Alertas are strings, so their type does
        /// not fix the values they accept.
        /// </summary>
        public string Contacto_Principal { get; set; }
        public int? Area { get; set; }
        public Zalrimex.Core.Classes.areas_Empresas.areas_Empresas Area_areas_Empresas { get; set; }
        public string Acceso_al_Sistema { get; set; }
        public string Nombre_de_usuario { get; set; }
        public string Recibe_Alertas { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus.Estatus Estatus_Estatus { get; set; }
        /// <summary>
        /// Folio_Usuario links the row to a Spartan_User by id, separately from Nombre_de_usuario,
        /// which is plain text.
        /// </summary>
        public int? Folio_Usuario { get; set; }
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Folio_Usuario_Spartan_User { get; set; }
        public string Contrasena { get; set; }
    }

    public class Detalle_Contactos_EmpresaPagingModel
    {
        public List<Detalle_Contactos_Empresa> Detalle_Contactos_Empresas { get; set; }
        public int RowCount { get; set; }
    }
}
