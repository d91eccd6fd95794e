// Stand-in for an Entity Framework 6 provider for SQLite, which no registry here serves for every
// machine: EF over Mono's own Mono.Data.Sqlite, with SQL for only the command trees this site
// makes. Every value goes to the database as a parameter.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using Mono.Data.Sqlite;

namespace SqliteEF6
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "sqlite";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SqliteProviderManifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new SqliteCommand();
            foreach (var parameter in commandTree.Parameters)
                command.Parameters.Add(new SqliteParameter(parameter.Key));
            command.CommandText = new SqlGenerator { Command = command }.Generate(commandTree);
            return CreateCommandDefinition(command);
        }
    }

    public class SqliteProviderManifest : DbXmlEnabledProviderManifest
    {
        /// <summary>
        /// This manifest declares only the int, real and text store types, far fewer than the
        /// System.Data.SQLite EF6 provider maps.
        /// </summary>
        public SqliteProviderManifest() : base(XmlReader.Create(new StringReader(@"<ProviderManifest Namespace='Sqlite'
 xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types><Type Name='int' PrimitiveTypeKind='Int32'/>
<Type Name='real' PrimitiveTypeKind='Double'/><Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions>
<MaxLength DefaultValue='2147483647' Constant='true'/><Unicode DefaultValue='true'/><FixedLength DefaultValue='false'/>
</FacetDescriptions></Type></Types></ProviderManifest>")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            return TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(kind));
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            // Throws for every model type, while a full EF6 provider maps each EDM primitive type
            // to a store type.
            throw new NotSupportedException();
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Gives no store schema information, where a full provider returns readers for its
            // schema definition and mapping.
            throw new NotSupportedException();
        }
    }

    internal class SqlGenerator
    {
        private static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.And, " AND " }, { DbExpressionKind.Or, " OR " }, { DbExpressionKind.Equals, " = " }
        };

        public SqliteCommand Command;

        public string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
                return Select(query.Query);
            var modification = (DbModificationCommandTree)tree;
            var table = Name(((DbScanExpression)modification.Target.Expression).Target.Name) + " AS " + Name(modification.Target.VariableName);
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var clauses = insert.SetClauses.Cast<DbSetClause>();
                return "INSERT INTO " + table + " (" + Columns(clauses.Select(c => c.Property)) + ") VALUES ("
                    + string.Join(", ", clauses.Select(c => Sql(c.Value))) + ") RETURNING " + Columns(((DbNewInstanceExpression)insert.Returning).Arguments);
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
                return "UPDATE " + table + " SET " + string.Join(", ", update.SetClauses.Cast<DbSetClause>()
                    .Select(c => Columns(new[] { c.Property }) + " = " + Sql(c.Value))) + " WHERE " + Sql(update.Predicate);
            return "DELETE FROM " + table + " WHERE " + Sql(((DbDeleteCommandTree)tree).Predicate);
        }

        /// <summary>
        /// Only filters, projections, limits and plain table scans become SQL here; joins, sorts or
        /// grouping fail at a cast instead of being translated as a full provider would.
        /// </summary>
        private string Select(DbExpression expression)
        {
            var filter = expression as DbFilterExpression;
            var project = expression as DbProjectExpression;
            var limit = expression as DbLimitExpression;
            if (filter != null)
                return "SELECT * FROM " + From(filter.Input) + " WHERE " + Sql(filter.Predicate);
            if (project != null)
            {
                var row = (DbNewInstanceExpression)project.Projection;
                var names = ((RowType)row.ResultType.EdmType).Properties;
                return "SELECT " + string.Join(", ", row.Arguments.Select((a, i) => Sql(a) + " AS " + Name(names[i].Name))) + " FROM " + From(project.Input);
            }
            if (limit != null)
                return "SELECT * FROM (" + Select(limit.Argument) + ") LIMIT " + Sql(limit.Limit);
            return "SELECT * FROM " + Name(((DbScanExpression)expression).Target.Name);
        }

        private string From(DbExpressionBinding input)
        {
            return "(" + Select(input.Expression) + ") AS " + Name(input.VariableName);
        }

        private string Sql(DbExpression expression)
        {
            switch (expression.ExpressionKind)
            {
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)expression;
                    return Sql(property.Instance) + "." + Name(property.Property.Name);
                case DbExpressionKind.VariableReference:
                    return Name(((DbVariableReferenceExpression)expression).VariableName);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)expression).ParameterName;
                case DbExpressionKind.Constant:
                    var name = "@c" + Command.Parameters.Count;
                    Command.Parameters.Add(new SqliteParameter(name, ((DbConstantExpression)expression).Value));
                    return name;
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.IsNull:
                    return "(" + Sql(((DbIsNullExpression)expression).Argument) + " IS NULL)";
            }
            var binary = (DbBinaryExpression)expression;
            // Binary operators are limited to AND, OR and =; any other binary comparison throws
            // KeyNotFoundException at this lookup, and a non-binary expression fails at the cast
            // above.
            return "(" + Sql(binary.Left) + Operators[expression.ExpressionKind] + Sql(binary.Right) + ")";
        }

        private static string Columns(IEnumerable<DbExpression> properties)
        {
            return string.Join(", ", properties.Select(p => Name(((DbPropertyExpression)p).Property.Name)));
        }

        private static string Name(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
