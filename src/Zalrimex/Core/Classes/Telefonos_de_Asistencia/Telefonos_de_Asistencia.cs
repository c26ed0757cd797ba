/*
 * Defines a record keyed by int Folio with Telefono and Departamento strings, plus optional Icono
 * and Empresa ids, each paired with an object property; the paging model lists records with
 * RowCount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zalrimex.Core.Classes.Telefonos_de_Asistencia
{
    public class Telefonos_de_Asistencia
    {
        [Key]
        public int Folio { get; set; }
        public string Telefono { get; set; }
        public string Departamento { get; set; }
        public int? Icono { get; set; }
        /// <summary>
        /// Stored apart from the Icono int, so setting one does not fill in the other.
        /// </summary>
        public Zalrimex.Core.Classes.ZalrimexFile.ZalrimexFile Icono_Zalrimex_File { get; set; }
        public int? Empresa { get; set; }
        public Zalrimex.Core.Classes.Empresas.Empresas Empresa_Empresas { get; set; }
    }

    public class Telefonos_de_AsistenciaPagingModel
    {
        public List<Telefonos_de_Asistencia> Telefonos_de_Asistencias { get; set; }
        public int RowCount { get; set; }
    }
}
