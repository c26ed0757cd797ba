/*
 * Checks how ReplaceQuery turns each FLD[...] placeholder into a SQL literal taken from the
 * record's property of that name.
 */
using System;
using oAuth.WebApi.Rules;
using Zalrimex.Core.Classes.Medicos;
using Xunit;

namespace Zalrimex.Tests
{
    public class RulesTests
    {
        /// <summary>ReplaceQuery reads the properties of the object's own type, so a derived record carries the other kinds.</summary>
        private class Medico : Medicos
        {
            public string Nombre { get; set; }
            public bool Activo { get; set; }
            public DateTime Alta { get; set; }
        }

        [Fact]
        public void ReplaceQueryFillsEachPlaceholderWithTheValueOfItsKind()
        {
            var medico = new Medico { Folio = 12, Nombre = "O'Hara", Activo = true, Alta = new DateTime(2024, 3, 5) };
            string query = MedicosRules.ReplaceQuery("SELECT FLD[Folio], FLD[Nombre], FLD[Activo], FLD[Alta], FLD[Folio] + 1", medico);
            // 12 stays bare, O'Hara is quoted with its quote doubled, true becomes 1 and the date
            // becomes '20240305'. A repeated placeholder is filled each time.
            Assert.Equal("SELECT 12, 'O''Hara', 1, '20240305', 12 + 1", query);
            // With no record, the query comes back unchanged.
            Assert.Equal("SELECT 1", MedicosRules.ReplaceQuery("SELECT 1", null));
        }
    }
}
