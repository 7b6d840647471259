// Stand-in for Unity's WWW and WWWForm: a real HTTP request through .NET's HttpClient (GET, or a url-encoded
// POST with a form), made when the WWW is created. Where the SERVIDOR setting names a server (http://host:port),
// the request goes there instead, with the URL's own path: so the game keeps its URLs and reaches the stand-in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();

        public void AddField(string nome, string valor) => campos.Add(new KeyValuePair<string, string>(nome, valor));
        public void AddField(string nome, int valor) => AddField(nome, valor.ToString());
    }

    public class WWW
    {
        static readonly HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        readonly byte[] bytes = new byte[0];
        public readonly string text = "";
        public readonly string error;

        public WWW(string url) : this(url, null) { }

        /// <summary>
        /// Blocks until the whole response is read, unlike Unity's WWW, which fetches in the
        /// background while the caller yields on it.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            try
            {
                var servidor = Environment.GetEnvironmentVariable("SERVIDOR");
                if (!string.IsNullOrEmpty(servidor)) url = new Uri(new Uri(servidor), new Uri(url).PathAndQuery).ToString();
                var resposta = form == null
                    ? cliente.GetAsync(url).Result
                    : cliente.PostAsync(url, new FormUrlEncodedContent(form.campos)).Result;
                bytes = resposta.Content.ReadAsByteArrayAsync().Result;
                text = Encoding.UTF8.GetString(bytes);
                if (!resposta.IsSuccessStatusCode) error = resposta.StatusCode.ToString();
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public Texture2D texture => new Texture2D { bytes = bytes };
    }
}
