/*
 * Maps an entity class to SQL over an IDbContext connection. EFRepository builds SELECT, paged
 * SELECT, COUNT, INSERT ... RETURNING, UPDATE and DELETE text and passes it to Tabla, which caches
 * per-type metadata, checks client where and order text, binds values as @p0, @p1... parameters
 * and reads rows back into new instances. A where that arrives with values is used as given;
 * without values it is tokenized and each literal becomes a parameter. Lee can also fill relation
 * properties by loading each related row by key, one query per row and relation. DbException
 * raised while commands run is rethrown as ServiceException by Ejecuta.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Zalrimex.Core.Data;
using Zalrimex.Core.Exceptions.Service;

namespace Zalrimex.Data.EF
{
    /// <summary>
    /// Repositorio de una entidad: tabla = nombre de la clase, columnas = propiedades escalares públicas,
    /// llave = la propiedad [Key]. Los valores van como parámetros; where y order del cliente se revisan (Tabla.Donde, Tabla.Orden).
    /// </summary>
    public class EFRepository<T> : IRepository<T> where T : class, new()
    {
        /// <summary>
        /// Static, so every repository of the same T shares one Tabla, and Tabla.De keeps a single
        /// instance per entity type.
        /// </summary>
        private static readonly Tabla tabla = Tabla.De(typeof(T));
        private readonly IDbContext context;

        public EFRepository(IDbContext context)
        {
            this.context = context;
        }

        public T GetByKey(object key, bool conRelaciones)
        {
            // PorLlave converts the key to the key property's type; when no row matches,
            // FirstOrDefault yields null and the cast returns null.
            return (T)Ejecuta(() => tabla.PorLlave(context, key, conRelaciones));
        }

        public IList<T> Select(string where, string order, bool conRelaciones, params object[] valores)
        {
            // Copied into a list because Donde appends parsed literals to it when no values were
            // given; ToArray then lists them in @p order.
            var parametros = valores.ToList();
            // Consulta runs outside Ejecuta, so an invalid filter or order raises Tabla's
            // ServiceException directly, before any command exists.
            string sql = tabla.Consulta(where, order, parametros);
            return Ejecuta(() => tabla.Lee(context, tabla.Comando(context, sql, parametros.ToArray()), conRelaciones).Cast<T>().ToList());
        }

        public IList<T> Page(int startRowIndex, int maximumRows, string where, string order)
        {
            var parametros = new List<object>();
            // OFFSET needs an ORDER BY, so the key column is the default order. startRowIndex is
            // 1-based: startRowIndex 2 and maximumRows 1 give OFFSET 1 ROWS FETCH NEXT 1 ROWS
            // ONLY, the second row; 0 and 1 both give offset 0. No values are passed, so the where
            // always goes through client validation, and relations are always loaded.
            string sql = tabla.Consulta(where, string.IsNullOrEmpty(order) ? tabla.Llave.Name : order, parametros)
                + " OFFSET " + Math.Max(startRowIndex - 1, 0) + " ROWS FETCH NEXT " + maximumRows + " ROWS ONLY";
            return Ejecuta(() => tabla.Lee(context, tabla.Comando(context, sql, parametros.ToArray()), true).Cast<T>().ToList());
        }

        public int Count(string where)
        {
            var parametros = new List<object>();
            // Count shares Donde with Select, so a filter accepted by one is accepted by the
            // other.
            string sql = "SELECT COUNT(*) FROM " + tabla.Nombre + tabla.Donde(where, parametros);
            return Ejecuta(() => Convert.ToInt32(tabla.Comando(context, sql, parametros.ToArray()).ExecuteScalar()));
        }

        public object Insert(T entity)
        {
            return Ejecuta(() =>
            {
                object key = tabla.Llave.GetValue(entity);
                // The key column is left out when its value is empty (null, "", or a value type's
                // default such as 0), so the database supplies it; a non-empty key, such as a
                // client string key, is inserted.
                var columnas = tabla.Columnas.Where(c => c != tabla.Llave || !Tabla.EsVacio(key)).ToList();
                // Parameter names follow the position in columnas, matching the value array,
                // because Comando names parameters by index; with no columns left the row uses
                // DEFAULT VALUES, and RETURNING yields the stored key.
                var cmd = tabla.Comando(context, "INSERT INTO " + tabla.Nombre
                    + (columnas.Count == 0 ? " DEFAULT VALUES" : " (" + string.Join(", ", columnas.Select(c => c.Name)) + ") VALUES ("
                        + string.Join(", ", columnas.Select((c, i) => "@p" + i)) + ")")
                    + " RETURNING " + tabla.Llave.Name, columnas.Select(c => c.GetValue(entity)).ToArray());
                return cmd.ExecuteScalar();
            });
        }

        public object Update(T entity)
        {
            return Ejecuta(() =>
            {
                var columnas = tabla.Columnas.Where(c => c != tabla.Llave).ToList();
                // The key value goes last so it becomes @pN with N = columnas.Count: three non-key
                // columns give SET a = @p0, b = @p1, c = @p2 WHERE Id = @p3.
                var valores = columnas.Select(c => c.GetValue(entity)).Concat(new[] { tabla.Llave.GetValue(entity) }).ToArray();
                // With only a key column there is nothing to set and no command runs; the key is
                // returned whether or not a row was changed.
                if (columnas.Count > 0)
                    tabla.Comando(context, "UPDATE " + tabla.Nombre + " SET " + string.Join(", ", columnas.Select((c, i) => c.Name + " = @p" + i))
                        + " WHERE " + tabla.Llave.Name + " = @p" + columnas.Count, valores).ExecuteNonQuery();
                return tabla.Llave.GetValue(entity);
            });
        }

        public bool Delete(object key)
        {
            // True only when at least one row was removed; unlike PorLlave, the key is bound
            // without conversion.
            return Ejecuta(() => tabla.Comando(context, "DELETE FROM " + tabla.Nombre + " WHERE " + tabla.Llave.Name + " = @p0", key).ExecuteNonQuery() > 0);
        }

        /// <summary>
        /// Only DbException is wrapped; conversion and other exceptions pass through unchanged.
        /// </summary>
        private static R Ejecuta<R>(Func<R> accion)
        {
            try
            {
                return accion();
            }
            catch (DbException ex)
            {
                throw new ServiceException(ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// Metadatos de una tabla y lectura de sus renglones, con las relaciones (propiedad Campo_Entidad de la columna Campo)
    /// </summary>
    internal class Tabla
    {
        /// <summary>
        /// One cache for all entity types, guarded by the lock in De.
        /// </summary>
        private static readonly Dictionary<Type, Tabla> tablas = new Dictionary<Type, Tabla>();
        private readonly Type tipo;
        public string Nombre { get; private set; }
        public PropertyInfo Llave { get; private set; }
        public List<PropertyInfo> Columnas { get; private set; }
        /// <summary>
        /// Each pair links a relation property to the scalar column that holds the related row's
        /// key.
        /// </summary>
        private readonly List<KeyValuePair<PropertyInfo, PropertyInfo>> relaciones;

        public static Tabla De(Type tipo)
        {
            // Construction happens inside the lock, so concurrent first uses of a type build a
            // single Tabla.
            lock (tablas)
            {
                Tabla t;
                if (!tablas.TryGetValue(tipo, out t))
                    tablas[tipo] = t = new Tabla(tipo);
                return t;
            }
        }

        private Tabla(Type tipo)
        {
            this.tipo = tipo;
            Nombre = tipo.Name;
            // Only public instance properties with both getter and setter become columns or
            // relations.
            var propiedades = tipo.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite).ToList();
            Columnas = propiedades.Where(p => EsEscalar(p.PropertyType)).ToList();
            // Without a [Key] property the first scalar column is the key; First throws
            // InvalidOperationException when the type has no scalar column.
            Llave = Columnas.FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true)) ?? Columnas.First();
            // A relation is a class-typed, non-scalar property with a parameterless constructor
            // whose name starts with a column name plus underscore; the longest such column wins.
            // With columns Id and Id_User, property Id_User_Spartan_User pairs with Id_User.
            // Relations without a matching column are dropped.
            relaciones = propiedades.Where(p => !EsEscalar(p.PropertyType) && p.PropertyType.IsClass && p.PropertyType.GetConstructor(Type.EmptyTypes) != null)
                .Select(p => new KeyValuePair<PropertyInfo, PropertyInfo>(p, Columnas.Where(c => p.Name.StartsWith(c.Name + "_")).OrderByDescending(c => c.Name.Length).FirstOrDefault()))
                .Where(r => r.Value != null).ToList();
        }

        private static bool EsEscalar(Type t)
        {
            // Unwrapping Nullable lets int? or DateTime? count as scalar columns.
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(byte[]);
        }

        public static bool EsVacio(object valor)
        {
            // Empty covers null, the empty string and a value type's default, e.g. 0, false or
            // Guid.Empty.
            return valor == null || "".Equals(valor) || (valor.GetType().IsValueType && valor.Equals(Activator.CreateInstance(valor.GetType())));
        }

        /// <summary>
        /// Token kinds: whitespace, quoted text with '' as an escaped quote, optionally negative
        /// numbers with decimals, identifiers optionally qualified once, then operators;
        /// two-character operators come before single characters so &lt;&gt; is not split into &lt;
        /// and &gt;.
        /// </summary>
        private static readonly Regex pieza = new Regex(@"\s+|'(?:[^']|'')*'|-?\d+(?:\.\d+)?|[A-Za-z_]\w*(?:\.[A-Za-z_]\w*)?|<>|!=|<=|>=|[=<>(),]");
        /// <summary>
        /// Matched case-insensitively, so and, Like or null are accepted.
        /// </summary>
        private static readonly HashSet<string> palabras = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "AND", "OR", "NOT", "LIKE", "IN", "IS", "NULL", "BETWEEN" };

        /// <summary>
        /// Un where con valores es del servicio mismo y los nombra (@p0, @p1...). Sin ellos viene del cliente y solo lleva
        /// columnas de la tabla (Columna o Tabla.Columna), comparaciones, paréntesis y AND OR NOT LIKE IN IS NULL BETWEEN;
        /// cada literal ('texto' o número) va a valores como parámetro, con el tipo de la última columna nombrada.
        /// </summary>
        public string Donde(string where, List<object> valores)
        {
            if (string.IsNullOrWhiteSpace(where))
                return "";
            // A where that comes with values is the service's own and is not checked.
            if (valores.Count > 0)
                return " WHERE " + where;
            var sql = new List<string>();
            PropertyInfo columna = null;
            int fin = 0;
            // The loop continues only while each match starts where the previous ended; a
            // character no token matches, such as *, ends it early and leaves fin short of
            // where.Length.
            for (Match m = pieza.Match(where); m.Success && m.Index == fin; m = m.NextMatch())
            {
                string t = m.Value;
                fin += t.Length;
                // Whitespace, keywords and non-identifier tokens are handled here; any other
                // identifier must be a column of this table.
                if (char.IsWhiteSpace(t[0]) || palabras.Contains(t) || !(char.IsLetter(t[0]) || t[0] == '_'))
                {
                    // A literal starts with a quote or ends with a digit; it becomes the next
                    // parameter converted to the type of the last column named, so Edad > '30' on
                    // an int Edad binds the int 30. Whitespace is dropped and tokens are rejoined
                    // with single spaces.
                    if (t[0] == '\'' || char.IsDigit(t[t.Length - 1]))
                    {
                        sql.Add("@p" + valores.Count);
                        valores.Add(Valor(t[0] == '\'' ? t.Substring(1, t.Length - 2).Replace("''", "'") : t, columna));
                    }
                    else if (!char.IsWhiteSpace(t[0]))
                        sql.Add(t);
                }
                else if ((columna = Columna(t)) != null)
                    sql.Add(t);
                else
                    fin = -1;
            }
            // An unknown identifier set fin to -1, which stops the loop because no match has index
            // -1, and fails this check as well.
            if (fin != where.Length)
                throw new ServiceException("Filtro no válido: " + where, null);
            return " WHERE " + string.Join(" ", sql);
        }

        private static object Valor(string texto, PropertyInfo columna)
        {
            // Before any column is named, a literal stays a string.
            var destino = columna == null ? typeof(string) : Nullable.GetUnderlyingType(columna.PropertyType) ?? columna.PropertyType;
            try
            {
                // Invariant culture, so 1.5 parses with a dot whatever the server culture.
                return destino == typeof(string) ? texto : Convert.ChangeType(texto, destino, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                throw new ServiceException("Valor no válido para " + columna.Name + ": " + texto, ex);
            }
        }

        private PropertyInfo Columna(string nombre)
        {
            int punto = nombre.IndexOf('.');
            // A qualified name is accepted only when its prefix is this table's name, ignoring
            // case; the column part is matched the same way.
            if (punto >= 0 && !string.Equals(nombre.Substring(0, punto), Nombre, StringComparison.OrdinalIgnoreCase))
                return null;
            return Columnas.FirstOrDefault(c => string.Equals(c.Name, nombre.Substring(punto + 1), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// order: columnas de la tabla separadas por coma, cada una con ASC o DESC opcional
        /// </summary>
        public string Orden(string order)
        {
            // Each comma-separated part must be one column, optionally followed by ASC or DESC;
            // whitespace is normalized, so " Id desc , Nombre" becomes "Id desc, Nombre". An empty
            // part, as from a trailing comma, is refused.
            return string.Join(", ", order.Split(',').Select(parte =>
            {
                var partes = parte.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (partes.Length == 0 || partes.Length > 2 || Columna(partes[0]) == null
                    || (partes.Length == 2 && !partes[1].Equals("ASC", StringComparison.OrdinalIgnoreCase) && !partes[1].Equals("DESC", StringComparison.OrdinalIgnoreCase)))
                    throw new ServiceException("Orden no válido: " + order, null);
                return string.Join(" ", partes);
            }));
        }

        public string Consulta(string where, string order, List<object> valores)
        {
            return "SELECT * FROM " + Nombre + Donde(where, valores) + (string.IsNullOrWhiteSpace(order) ? "" : " ORDER BY " + Orden(order));
        }

        public IDbCommand Comando(IDbContext context, string sql, params object[] valores)
        {
            var cmd = context.Connection.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < valores.Length; i++)
            {
                var p = cmd.CreateParameter();
                p.ParameterName = "@p" + i;
                p.Value = valores[i] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        public object PorLlave(IDbContext context, object key, bool conRelaciones)
        {
            var sql = "SELECT * FROM " + Nombre + " WHERE " + Llave.Name + " = @p0";
            // The key is converted to the key type, e.g. "7" to 7 for an int key; a value that
            // cannot be converted throws the conversion exception.
            return Lee(context, Comando(context, sql, Convert.ChangeType(key, Nullable.GetUnderlyingType(Llave.PropertyType) ?? Llave.PropertyType)), conRelaciones).FirstOrDefault();
        }

        public List<object> Lee(IDbContext context, IDbCommand cmd, bool conRelaciones)
        {
            var lista = new List<object>();
            using (var reader = cmd.ExecuteReader())
            {
                // Result columns are matched to properties by name, ignoring case; a column
                // without a property maps to null and is skipped per row.
                var columnas = Enumerable.Range(0, reader.FieldCount)
                    .Select(i => Columnas.FirstOrDefault(c => string.Equals(c.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase))).ToList();
                while (reader.Read())
                {
                    var registro = Activator.CreateInstance(tipo);
                    for (int i = 0; i < columnas.Count; i++)
                    {
                        // A database NULL leaves the property at its default from the new
                        // instance.
                        if (columnas[i] == null || reader.IsDBNull(i))
                            continue;
                        var destino = Nullable.GetUnderlyingType(columnas[i].PropertyType) ?? columnas[i].PropertyType;
                        var valor = reader.GetValue(i);
                        // Values of a different provider type are converted, e.g. a long read into
                        // an int property.
                        columnas[i].SetValue(registro, destino.IsInstanceOfType(valor) ? valor : Convert.ChangeType(valor, destino));
                    }
                    lista.Add(registro);
                }
            }
            // Runs after the reader is disposed, so the nested queries don't run on the connection
            // while it still has an open reader.
            if (conRelaciones)
                foreach (var registro in lista)
                    foreach (var relacion in relaciones)
                    {
                        var valor = relacion.Value.GetValue(registro);
                        if (valor != null)
                            relacion.Key.SetValue(registro, De(relacion.Key.PropertyType).PorLlave(context, valor, false));
                    }
            return lista;
        }
    }
}
