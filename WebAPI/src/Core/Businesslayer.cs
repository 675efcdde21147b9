namespace ElvaLio.Common.Businesslayer
{
    /// <summary>
    /// Response body carrying a message, serialized as { "message": ... }.
    /// </summary>
    public class Msg<T>
    {
        public T message { get; set; }

        public Msg(T message)
        {
            this.message = message;
        }
    }

    /// <summary>
    /// Response body carrying a message and a value, serialized as { "message": ..., "data": ... }.
    /// </summary>
    public class Rdata<T1, T2>
    {
        public T1 message { get; set; }
        public T2 data { get; set; }

        public Rdata(T1 message, T2 data)
        {
            this.message = message;
            this.data = data;
        }
    }
}
