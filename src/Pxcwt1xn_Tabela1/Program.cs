/*
 * A console screen for the records of Tabela1: a numbered menu sends the user to listing,
 * inserting, changing or deleting them, each through an RNTabela1 object taken from Infra. The
 * listing, change and delete paths share ImprimeLista, which shows the records as a table and maps
 * the user's pick back to the record. Inserts and changes read the fields from the keyboard in the
 * fixed order code, date, text, value. Every RNTabela1 call returns a Retorno whose Ok flag
 * chooses between an error line and the Mensagem text.
 */
using System;
using System.Collections.Generic;
using Altavex.Pxc.Pxcbtoxn;
using Altavex.Pxc.Pxcoiexn;
using Altavex.Pxc.Pxcoiexn.BD;
using Altavex.Pxc.Pxcoiexn.Interface;
using Altavex.Pxc.Pxcst1xn;


namespace Altavex.Pxc.Pxcwt1xn
{
    /// <summary>
    /// Console screen whose menu actions run the Tabela1 operations against the data file given to
    /// the base constructor.
    /// </summary>
    class MinhaTela : AplicacaoTela
    {
        public MinhaTela(string caminho) : base(caminho)
        {
        }

        public void Executar()
        {
            try
            {
                
                // Each item pairs the number the user types with its label and action. Sair has a
                // null action, so choosing it runs no operation.
                Menu menu = new Menu(new ItemMenu[] {
                 new ItemMenu(new KeyValuePair<int,string>(1, "Listar"),Listar, false, true),
                 new ItemMenu(new KeyValuePair<int,string>(2, "Incluir"),Incluir, false),
                 new ItemMenu(new KeyValuePair<int,string>(3, "Alterar"),Alterar, false),
                 new ItemMenu(new KeyValuePair<int, string>(4, "Excluir"),Excluir, false, true),
                 new ItemMenu(new KeyValuePair<int, string>(0, "Sair"), null, true)}, null);

                Console.ForegroundColor = ConsoleColor.White;
                // The menu is run by Tela with the title Tabela1; an exception thrown while it
                // runs ends up in the catch below.
                Tela.ControlaMenu("Tabela1",menu);
            }
            catch (Exception e)
            {
                Console.Write("Erro {0}\nTecle algo...", e.Message);
                // Waits for a key so the error stays readable before Executar returns.
                Console.ReadKey();
            }
        }

        private void Incluir(Object obj)
        {
            try
            {
                RNTabela1 rn = this.Infra.InstanciarRN<RNTabela1>();
                TOTabela1 t = new TOTabela1();
                // Each value is read with the type of its field, so the order of these prompts is
                // the order the user answers them.
                t.Codigo = Tela.Ler<int>("Informe o conteúdo para codigo: ");
                t.Data = Tela.Ler<DateTime>("Informe o conteúdo para data: ");
                t.Texto = Tela.Ler<String>("Informe o conteúdo para texto: ");
                t.Valor = Tela.Ler<Double>("Informe o conteúdo para valor: ");
                // The Retorno carries an Ok flag and a Mensagem; both branches print Mensagem,
                // with an error prefix only when Ok is false.
                Retorno<int> r = rn.Incluir(t);
                if (!r.Ok)
                {
                    Console.WriteLine("Erro na inclusão: {0}", r.Mensagem);
                }
                else
                {
                    Console.WriteLine(r.Mensagem);
                }
            }
            catch (Exception e)
            {
                Console.Write("Erro {0}", e.Message);
                Console.ReadKey();
            }
        }
        private void Listar(Object obj)
        {
            RNTabela1 rn = this.Infra.InstanciarRN<RNTabela1>();
            TOTabela1 t = new TOTabela1();
            // A new TOTabela1 with no fields set is the argument here, as in Alterar and Excluir.
            Retorno<List<TOTabela1>> r = rn.Listar(t);
            if (!r.Ok)
            {
                Console.WriteLine(r.Mensagem);
                return;
            }
            this.ImprimeLista("Lista\n", r.Dados,true);
        }

        /// <summary>
        /// Builds one row per record, in list order, with one cell per header column, and returns
        /// the chosen record or null.
        /// </summary>
        private TOTabela1 ImprimeLista(string titulo, List<TOTabela1> listaTabela1s, Boolean paginacao)
        {
            // Stays at -1 unless Tela reports a pick, which makes the method return null.
            int selecionado = -1;

            CabecalhoLista[] cabecalhos = new CabecalhoLista[]{
                new CabecalhoLista("CODIGO"),
                new CabecalhoLista("DATA"),
                new CabecalhoLista("TEXTO"),
                new CabecalhoLista("VALOR"),};

            List<LinhaLista> linhasLista = new List<LinhaLista>();
            foreach(TOTabela1 t in listaTabela1s)
            {
                var linha = new LinhaLista();
                linha.Celulas.Add( t.Codigo.ToString());
                // An absent date, text or value becomes an empty cell, so each row keeps exactly
                // four cells lined up with the headers.
                if (!t.Data.TemConteudo)
                {
                    linha.Celulas.Add(string.Empty);
                }
                else
                {
                    linha.Celulas.Add(t.Data.ToString());
                }
                if (!t.Texto.TemConteudo)
                {
                    linha.Celulas.Add(string.Empty);
                }
                else
                {
                    linha.Celulas.Add(t.Texto.ToString());
                }
                if (!t.Valor.TemConteudo)
                {
                    linha.Celulas.Add(string.Empty);
                }
                else
                {
                    linha.Celulas.Add(t.Valor.ToString());
                }
                linhasLista.Add(linha);
            }

            if (paginacao)
            {
                // With paging on, 20 is passed as the page size.
                selecionado = Tela.ImprimeLista(titulo, cabecalhos, linhasLista, 20);
            }
            else
            {
                 selecionado = Tela.ImprimeLista(titulo, cabecalhos, linhasLista);
            }
            
            // The index is used directly on listaTabela1s, which works only because row i was
            // built from record i; picking the third row gives 2 and returns listaTabela1s[2].
            if (selecionado >= 0)
            {
                return listaTabela1s[selecionado];
            }
            return null;
        }

        private void Alterar(Object obj)
        {
            try
            {
                RNTabela1 rn = this.Infra.InstanciarRN<RNTabela1>();
                TOTabela1 t = new TOTabela1();
                Retorno<List<TOTabela1>> r = rn.Listar(t);
                if (!r.Ok)
                {
                    Console.WriteLine(r.Mensagem);
                    return;
                }
                TOTabela1 selecionado = this.ImprimeLista("Selecione um item da lista e tecle ENTER para alterar", r.Dados,true);
                if(selecionado!= null)
                {
                    // Only the code is copied from the chosen record; date, text and value are
                    // read again, so the old values are not kept as defaults.
                    TOTabela1 pAlterar = new TOTabela1();
                    pAlterar.Codigo = selecionado.Codigo;
                    pAlterar.Data = Tela.Ler<DateTime>("Informe o conteúdo para data: ");
                    pAlterar.Texto = Tela.Ler<String>("Informe o conteúdo para texto: ");
                    pAlterar.Valor = Tela.Ler<Double>("Informe o conteúdo para valor: ");

                    // Sends the new object, not the listed one, so the change is made up of the
                    // code and the three freshly typed values.
                    Retorno<int> r1 = rn.Alterar(pAlterar);
                    if (!r1.Ok)
                    {
                        Console.WriteLine("Erro na alteração: {0}", r1.Mensagem);
                    }
                    else
                    {
                        Console.WriteLine(r1.Mensagem);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write("Erro {0}", e.Message);
                Console.ReadKey();
            }
        }
        private void Excluir(Object obj)
        {
            try
            {
                RNTabela1 rn = this.Infra.InstanciarRN<RNTabela1>();
                TOTabela1 t = new TOTabela1();
                Retorno<List<TOTabela1>> r = rn.Listar(t);
                if (!r.Ok)
                {
                    Console.WriteLine(r.Mensagem);
                    return;
                }
                TOTabela1 selecionado = this.ImprimeLista("Selecione um item da lista e tecle ENTER para excluir",r.Dados, true);
                if (selecionado != null)
                {
                    if (Tela.Confirma("Confirma a exclusão do tabela1?"))
                    {
                        // Deletes using the very object taken from the listing, after the user
                        // confirms.
                        Retorno<int> r1 = rn.Excluir(selecionado);
                        if (!r1.Ok)
                        {
                            Console.WriteLine("Erro na exclusão: {0}", r1.Mensagem);
                        }
                        else
                        {
                            Console.WriteLine(r1.Mensagem);
                        }
                        // Holds the result message on screen until a key is pressed.
                        Console.ReadKey();
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write("Erro {0}", e.Message);
                Console.ReadKey();
            }
        }

    }
    class Program
    {
        static void Main(string[] args)
        {
            // The BufferWidth setter is supported only on Windows, so other systems keep their
            // default width.
            if (OperatingSystem.IsWindows())
            {
                Console.BufferWidth = 150;
            }
            // The using block disposes the screen when Executar returns, including after an error
            // it caught.
            using (MinhaTela tela = new MinhaTela(@"C:\soft\pxc\data\Pxcz01da.mdb"))
            {
                tela.Executar();
            }
        }
    }
}
