/*
 * UI tests drive the Tabela1 screen through redirected console input and match its printed text.
 * xUnit builds a new instance per test, so each test gets a fresh temporary database seeded by the
 * schema script plus row 1 ('primeiro', 1.5). Executar opens MinhaTela on that file with the given
 * keys and returns everything written.
 */
using System;
using System.IO;
using Altavex.Pxc.Pxcbtoxn;
using Altavex.Pxc.Pxcoiexn.BD;
using Altavex.Pxc.Pxcst1xn;
using Xunit;

namespace Altavex.Pxc.Pxcwt1xn.Testes
{
    public class TelaTestes
    {
        /// <summary>
        /// Appended to other key scripts; its output is where the row regexes match.
        /// </summary>
        private const String Listar = "1\n\n\n0\n";
        private String caminho = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb");

        public TelaTestes()
        {
            Gravar(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Pxcz01da.sql"))
                + "INSERT INTO TABELA1 VALUES (1, '2024-01-02', 'primeiro', 1.5);");
        }

        private void Gravar(String sql)
        {
            // Each call opens and disposes its own connection, so the file is released before the
            // screen opens it.
            using (Conexao c = new Conexao(caminho))
            {
                c.Comando(sql).ExecuteNonQuery();
            }
        }

        private String Executar(String teclas)
        {
            StringWriter tela = new StringWriter();
            // Console redirection is process-wide; once the keys run out, ReadLine returns null.
            Console.SetIn(new StringReader(teclas));
            Console.SetOut(tela);
            using (MinhaTela t = new MinhaTela(caminho))
            {
                t.Executar();
            }
            return tela.ToString();
        }

        [Fact]
        public void ListarMostraAsLinhas()
        {
            Assert.Matches(@"1 1 +\| .+ \| primeiro \| 1\.5", Executar(Listar));
        }

        [Fact]
        public void IncluirGravaALinha()
        {
            String tela = Executar("2\n2\n2025-03-04\nsegundo\n2.5\n" + Listar);
            Assert.Contains("Tabela1 incluído.", tela);
            Assert.Matches(@"2 2 +\| .+ \| segundo +\| 2\.5", tela);
            using (Conexao c = new Conexao(caminho))
            {
                // Direct insert with empty Data, null Texto and no Valor, which all bind as NULL
                // and list as blank cells.
                Assert.True(new RNTabela1(c).Incluir(new TOTabela1 { Codigo = 3, Data = new Campo<DateTime>(), Texto = (String)null }).Ok);
            }
            Assert.Matches(@"(?m)^  3 3 +\| +\| +\| +$", Executar(Listar));
        }

        [Fact]
        public void AlterarGravaOsNovosValores()
        {
            Assert.Matches(@"1 1 +\| .+ \| mudado +\| 3", Executar("3\n1\n2025-05-06\nmudado\n3\n" + Listar));
        }

        [Fact]
        public void ExcluirApagaALinha()
        {
            // The script stops short, so the run ends by throwing; the deletion is then checked by
            // listing.
            Assert.Throws<InvalidOperationException>(() => Executar("4\n1\nS\n"));
            Assert.DoesNotContain("primeiro", Executar(Listar));
        }

        [Fact]
        public void EntradaInvalidaEPerguntadaDeNovo()
        {
            String tela = Executar("9\n2\n2\nx\n2025-03-04\nsegundo\n2.5\n" + Listar);
            Assert.Contains("Opção inválida: 9", tela);
            Assert.Contains("Valor inválido: x", tela);
            Assert.Contains("segundo", tela);
        }

        [Fact]
        public void RecusasNaoMudamOBanco()
        {
            // Reusing code 1 is refused with SQLite error 19, a constraint violation, and row 1
            // must stay.
            Assert.Contains("Erro na inclusão: SQLite Error 19", Executar("2\n1\n2025-03-04\nrepetido\n2.5\n0\n"));
            Executar("4\n1\nN\n\n0\n");
            String tela = Executar(Listar);
            Assert.Contains("primeiro", tela);
            Assert.DoesNotContain("repetido", tela);
        }

        [Fact]
        public void ListaPaginadaComColunasVazias()
        {
            // The recursive query inserts codes 2 through 21 with only CODIGO, so those rows have
            // blank Data, Texto and Valor.
            Gravar("WITH RECURSIVE n(i) AS (SELECT 2 UNION ALL SELECT i + 1 FROM n WHERE i < 21) INSERT INTO TABELA1 (CODIGO) SELECT i FROM n;");
            String tela = Executar("3\n\n21\n2025-05-06\nvinte e um\n3\n" + Listar);
            Assert.Matches(@"(?m)^  2 2 +\| +\| +\| +$", tela);
            Assert.Matches(@"21 21 +\| .+ \| vinte e um \| 3", tela);
        }
    }
}
