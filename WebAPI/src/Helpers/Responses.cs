using System;

namespace WebAPI.Helpers
{
    /// <summary>
    /// Response body carrying a message, serialized as { "message": ... }.
    /// </summary>
    public class Response<T>
    {
        public T message { get; set; }

        public Response(T message)
        {
            this.message = message;
        }
    }

    /// <summary>
    /// Error body carrying a message, serialized as { "message": ... }.
    /// </summary>
    public class ErrorResponse<T>
    {
        public T message { get; set; }

        public ErrorResponse(T message)
        {
            this.message = message;
        }
    }
}

namespace WebAPI.Controllers
{
    /// <summary>
    /// Error body made from an exception: { "message": the exception's message }.
    /// </summary>
    public class ErrorResponse
    {
        public string message { get; set; }

        public ErrorResponse(Exception ex)
        {
            message = ex.Message;
        }
    }
}
