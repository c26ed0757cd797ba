/*
 * Defines a record keyed by int Folio with registration data, name, description, capacity and
 * place fields, plus three optional ids each held beside an object property; the paging model
 * lists these records with RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Ubicaciones_Eventos_Empresa
{
    public class Ubicaciones_Eventos_Empresa
    {
        [Key]
        public int Folio { get; set; }
        /// <summary>
        /// Only the date part is typed; the time goes in the separate Hora_de_Registro string, so
        /// the two must be combined by hand.
        /// </summary>
        public DateTime? Fecha_de_Registro { get; set; }
        public string Hora_de_Registro { get; set; }
        public int? Usuario_que_Registra { get; set; }
        /// <summary>
        /// Set independently of Usuario_que_Registra; either can be null while the other holds a
        /// value.
        /// </summary>
        public Zalrimex.Core.Classes.Spartan_User.Spartan_User Usuario_que_Registra_Spartan_User { get; set; }
        public string Nombre { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// Kept as text, so any numeric check on it has to parse the string first.
        /// </summary>
        public string Cupo { get; set; }
        public int? Ubicacion_externa { get; set; }
        /// <summary>
        /// Typed as a Respuesta_Logica object held next to the nullable Ubicacion_externa id,
        /// rather than as a bool.
        /// </summary>
        public Zalrimex.Core.Classes.Respuesta_Logica.Respuesta_Logica Ubicacion_externa_Respuesta_Logica { get; set; }
        public string Nombre_del_Lugar { get; set; }
        public int? Empresa { get; set; }
        public Zalrimex.Core.Classes.Empresas.Empresas Empresa_Empresas { get; set; }
        public int? Estatus { get; set; }
        public Zalrimex.Core.Classes.Estatus.Estatus Estatus_Estatus { get; set; }
    }

    public class Ubicaciones_Eventos_EmpresaPagingModel
    {
        public List<Ubicaciones_Eventos_Empresa> Ubicaciones_Eventos_Empresas { get; set; }
        public int RowCount { get; set; }
    }
}
