namespace Renlavex.Api
{
    /// <summary>
    /// Delegate usado para substituir a saida do servidor para os clientes no jogo em 
    /// diferentes formatos como um evento ou um log de invocação.
    /// </summary>
    /// <param name="format">Texto formatado a ser definido na saída.</param>
    public delegate void Send(string format);
}
