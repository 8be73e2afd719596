/*
 * Retorno<T> carries a result with a success flag and a message, and Campo<T> holds a value
 * together with whether one was set.
 */
using System;

namespace Altavex.Pxc.Pxcbtoxn
{
    public class Retorno<T>
    {
        public Boolean Ok { get; set; }
        public String Mensagem { get; set; }
        public T Dados { get; set; }
    }

    public class Campo<T>
    {
        public T Conteudo { get; private set; }
        public Boolean TemConteudo { get; private set; }

        /// <summary>
        /// Only this conversion marks a value as set, even a null reference; new Campo&lt;T&gt;()
        /// stays empty.
        /// </summary>
        public static implicit operator Campo<T>(T conteudo)
        {
            return new Campo<T> { Conteudo = conteudo, TemConteudo = true };
        }

        public override String ToString()
        {
            return Conteudo.ToString();
        }
    }
}
