using System.Net;
using System.Text;

namespace RendaDex.Media.NetWork
{
    /// <summary>
    /// HTTP requests whose answer is read as UTF-8 text; an error status throws a WebException.
    /// </summary>
    public class HttpClient
    {
        public HttpResponse Get(string url)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return new HttpResponse { ResponseText = client.DownloadString(url) };
            }
        }

        /// <summary>
        /// Posts parameters, a form-encoded string such as "data=...".
        /// </summary>
        public HttpResponse Post(string url, string parameters)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                return new HttpResponse { ResponseText = client.UploadString(url, parameters) };
            }
        }
    }

    public class HttpResponse
    {
        public string ResponseText { get; set; }
    }
}
