// SQLite (Microsoft.Data.Sqlite) stands in for the Access database, since Access (Jet) does not run off Windows: the file is at the same path.
using System;
using Microsoft.Data.Sqlite;

namespace Altavex.Pxc.Pxcoiexn.BD
{
    public class Conexao : SqliteConnection
    {
        public Conexao(String caminho) : base("Data Source=" + caminho)
        {
            Open();
        }

        public SqliteCommand Comando(String sql, params Object[] valores)
        {
            SqliteCommand comando = CreateCommand();
            comando.CommandText = sql;
            for (int i = 0; i < valores.Length; i++)
            {
                // Parameters are named by position (@p0, @p1, ...), so the SQL must use these
                // names in value order. A null value is sent as SQL NULL.
                comando.Parameters.AddWithValue("@p" + i, valores[i] ?? DBNull.Value);
            }
            return comando;
        }
    }
}
