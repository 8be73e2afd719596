/*
 * Console helpers for menu screens: ControlaMenu shows numbered items and runs the chosen item's
 * action until exit, while Ler<T>, Confirma and ImprimeLista read a typed value, a yes/no answer
 * and a row picked from a padded table. All input comes through the private Ler, which gives null
 * once input ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Altavex.Pxc.Pxcoiexn.Interface
{
    public static class Tela
    {
        public static void ControlaMenu(String titulo, Menu menu)
        {
            while (true)
            {
                Console.WriteLine("\n{0}", titulo);
                foreach (ItemMenu i in menu.Itens)
                {
                    Console.WriteLine("{0} - {1}", i.Item.Key, i.Item.Value);
                }
                String opcao = Ler("Opção: ");
                // End of input leaves the menu rather than looping forever.
                if (opcao == null)
                {
                    return;
                }
                // Keys are compared as text with the trimmed input, so " 2 " picks item 2.
                ItemMenu item = menu.Itens.FirstOrDefault(i => i.Item.Key.ToString() == opcao.Trim());
                if (item == null)
                {
                    Console.WriteLine("Opção inválida: {0}", opcao);
                }
                else if (item.Sair)
                {
                    return;
                }
                else
                {
                    item.Acao(menu.Parametro);
                    if (item.Pausa)
                    {
                        Ler("Tecle ENTER para continuar...");
                    }
                }
            }
        }

        public static T Ler<T>(String rotulo)
        {
            while (true)
            {
                String linha = Ler(rotulo);
                if (linha == null)
                {
                    // Unlike the menu, running out of input here throws, since no value can be
                    // returned.
                    throw new InvalidOperationException("Fim da entrada.");
                }
                try
                {
                    // Any conversion failure, such as "x" for a DateTime, prints the line and asks
                    // again.
                    return (T)Convert.ChangeType(linha, typeof(T));
                }
                catch (Exception)
                {
                    Console.WriteLine("Valor inválido: {0}", linha);
                }
            }
        }

        public static Boolean Confirma(String mensagem)
        {
            // Only S, in either case and with any surrounding spaces, confirms; end of input
            // counts as no.
            return Ler(mensagem + " (S/N) ")?.Trim().ToUpper() == "S";
        }

        public static int ImprimeLista(String titulo, CabecalhoLista[] cabecalhos, List<LinhaLista> linhas, int tamanhoPagina = int.MaxValue)
        {
            // Each column is as wide as its longest header or cell; every row needs at least one
            // cell per header.
            int[] larguras = cabecalhos.Select(c => c.Titulo.Length).ToArray();
            foreach (LinhaLista l in linhas)
            {
                for (int c = 0; c < larguras.Length; c++)
                {
                    larguras[c] = Math.Max(larguras[c], l.Celulas[c].Length);
                }
            }
            Console.WriteLine(titulo);
            Console.WriteLine("    {0}", Colunas(cabecalhos.Select(c => c.Titulo), larguras));
            for (int i = 0; i < linhas.Count; i++)
            {
                Console.WriteLine("{0,3} {1}", i + 1, Colunas(linhas[i].Celulas, larguras));
                // Asks after each full page and after the last row: 21 rows with pages of 20 ask
                // after rows 20 and 21, and the default size asks only after the last.
                if ((i + 1) % tamanhoPagina == 0 || i == linhas.Count - 1)
                {
                    int n;
                    // Any number from 1 to the row count returns that row's zero-based index, even
                    // one from an earlier page; anything else continues.
                    if (int.TryParse(Ler("Número da linha, ou ENTER para seguir: "), out n) && n > 0 && n <= linhas.Count)
                    {
                        return n - 1;
                    }
                }
            }
            return -1;
        }

        private static String Colunas(IEnumerable<String> celulas, int[] larguras)
        {
            return String.Join(" | ", celulas.Select((c, i) => c.PadRight(larguras[i])));
        }

        private static String Ler(String rotulo)
        {
            Console.Write(rotulo);
            return Console.ReadLine();
        }
    }

    public class CabecalhoLista
    {
        public CabecalhoLista(String titulo)
        {
            Titulo = titulo;
        }

        public String Titulo { get; private set; }
    }

    public class LinhaLista
    {
        public List<String> Celulas { get; } = new List<String>();
    }
}
