/*
 * AplicacaoTela opens one connection and hands it to Infra, which builds business classes around
 * it, while Menu and ItemMenu describe what ControlaMenu shows and runs.
 */
using System;
using System.Collections.Generic;
using Altavex.Pxc.Pxcoiexn.BD;

namespace Altavex.Pxc.Pxcoiexn
{
    public class AplicacaoTela : IDisposable
    {
        private Conexao conexao;

        public AplicacaoTela(String caminho)
        {
            conexao = new Conexao(caminho);
            Infra = new Infra(conexao);
        }

        public Infra Infra { get; private set; }

        public void Dispose()
        {
            // Closing here ends the connection that every class built by Infra shares.
            conexao.Dispose();
        }
    }

    public class Infra
    {
        private Conexao conexao;

        public Infra(Conexao conexao)
        {
            this.conexao = conexao;
        }

        public T InstanciarRN<T>()
        {
            // T needs a public constructor taking a Conexao, as RNTabela1 has; otherwise Activator
            // throws.
            return (T)Activator.CreateInstance(typeof(T), conexao);
        }
    }

    public class Menu
    {
        public Menu(ItemMenu[] itens, Object parametro)
        {
            Itens = itens;
            Parametro = parametro;
        }

        public ItemMenu[] Itens { get; private set; }
        public Object Parametro { get; private set; }
    }

    public class ItemMenu
    {
        public ItemMenu(KeyValuePair<int, String> item, Action<Object> acao, Boolean sair, Boolean pausa = false)
        {
            Item = item;
            Acao = acao;
            // A Sair item ends the menu without calling its action.
            Sair = sair;
            Pausa = pausa;
        }

        /// <summary>
        /// The key is what the user types; the value is the label shown.
        /// </summary>
        public KeyValuePair<int, String> Item { get; private set; }
        public Action<Object> Acao { get; private set; }
        public Boolean Sair { get; private set; }
        public Boolean Pausa { get; private set; }
    }
}
