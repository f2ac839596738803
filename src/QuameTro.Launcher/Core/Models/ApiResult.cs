/*
 * Generic API reply: success flag, optional message and typed payload.
 */
namespace QuameTro.Launcher.Core.Models
{
    public class ApiResult<T>
    {
        public bool Success { get; set; }
        public string? Message { get; set; }
        public T? Data { get; set; }
    }
}
