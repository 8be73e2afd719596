/*
 * TOTabela1 holds one TABELA1 row as Campo fields, and RNTabela1 lists, inserts, updates and
 * deletes such rows over a shared connection. SQLite errors are caught and returned as Retorno
 * messages with Ok false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using Altavex.Pxc.Pxcbtoxn;
using Altavex.Pxc.Pxcoiexn.BD;
using Microsoft.Data.Sqlite;

namespace Altavex.Pxc.Pxcst1xn
{
    public class TOTabela1
    {
        public Campo<int> Codigo { get; set; }
        public Campo<DateTime> Data { get; set; }
        public Campo<String> Texto { get; set; }
        public Campo<Double> Valor { get; set; }
    }

    public class RNTabela1
    {
        private Conexao conexao;

        public RNTabela1(Conexao conexao)
        {
            this.conexao = conexao;
        }

        public Retorno<List<TOTabela1>> Listar(TOTabela1 t)
        {
            Retorno<List<TOTabela1>> r = new Retorno<List<TOTabela1>> { Dados = new List<TOTabela1>() };
            try
            {
                // Rows come in CODIGO order; NULL columns become empty Campo values.
                using (SqliteDataReader leitor = conexao.Comando("SELECT CODIGO, DATA, TEXTO, VALOR FROM TABELA1 ORDER BY CODIGO").ExecuteReader())
                {
                    while (leitor.Read())
                    {
                        r.Dados.Add(new TOTabela1 { Codigo = Ler<int>(leitor, 0), Data = Ler<DateTime>(leitor, 1), Texto = Ler<String>(leitor, 2), Valor = Ler<Double>(leitor, 3) });
                    }
                }
                r.Ok = true;
            }
            catch (SqliteException e)
            {
                r.Mensagem = e.Message;
            }
            return r;
        }

        public Retorno<int> Incluir(TOTabela1 t)
        {
            return Executar("incluído", "INSERT INTO TABELA1 (CODIGO, DATA, TEXTO, VALOR) VALUES (@p0, @p1, @p2, @p3)", t);
        }

        public Retorno<int> Alterar(TOTabela1 t)
        {
            return Executar("alterado", "UPDATE TABELA1 SET DATA = @p1, TEXTO = @p2, VALOR = @p3 WHERE CODIGO = @p0", t);
        }

        public Retorno<int> Excluir(TOTabela1 t)
        {
            return Executar("excluído", "DELETE FROM TABELA1 WHERE CODIGO = @p0", t);
        }

        private Retorno<int> Executar(String feito, String sql, TOTabela1 t)
        {
            Retorno<int> r = new Retorno<int>();
            try
            {
                r.Dados = conexao.Comando(sql, Valor(t.Codigo), Valor(t.Data), Valor(t.Texto), Valor(t.Valor)).ExecuteNonQuery();
                // Ok means at least one row changed: updating or deleting code 7 when it is absent
                // gives 0 rows and "Nenhum tabela1 com o código 7."
                r.Ok = r.Dados > 0;
                r.Mensagem = r.Ok ? "Tabela1 " + feito + "." : "Nenhum tabela1 com o código " + t.Codigo + ".";
            }
            catch (SqliteException e)
            {
                r.Mensagem = e.Message;
            }
            return r;
        }

        private static Object Valor<T>(Campo<T> campo)
        {
            // A missing or empty field binds as null, which Comando turns into DBNull, so the
            // column is written as NULL.
            return campo != null && campo.TemConteudo ? campo.Conteudo : null;
        }

        private static Campo<T> Ler<T>(SqliteDataReader leitor, int i)
        {
            // A stored value goes through the implicit conversion, so it is marked as set.
            return leitor.IsDBNull(i) ? new Campo<T>() : leitor.GetFieldValue<T>(i);
        }
    }
}
