/*
 * ShowRequestId is true only when RequestId is neither null nor empty.
 */
namespace AppOne.Models
{
    public class ErrorViewModel
    {
        public string? RequestId { get; set; }

        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
    }
}
