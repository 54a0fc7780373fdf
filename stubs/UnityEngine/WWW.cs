// Stand-in for Unity's WWW: an HTTP GET through one shared HttpClient, waited on as a yield instruction.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();

        private readonly Task _task;
        private byte[] _bytes;
        private string _error;

        public WWW(string url)
        {
            this.url = url;
            this._task = this.Load(url);
        }

        private async Task Load(string address)
        {
            try
            {
                using (HttpResponseMessage response = await Client.GetAsync(address).ConfigureAwait(false))
                {
                    this._bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        this._error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                this._error = e.Message;
            }
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return this._task.IsCompleted; }
        }

        /// <summary>
        /// Null until done and when the request succeeded; else the status, such as "404 Not Found".
        /// </summary>
        public string error
        {
            get { return this.isDone ? this._error : null; }
        }

        public string text
        {
            get { return this.isDone && this._bytes != null ? Encoding.UTF8.GetString(this._bytes) : string.Empty; }
        }

        public float progress
        {
            get { return this.isDone ? 1f : 0f; }
        }

        public int size
        {
            get { return this.isDone && this._bytes != null ? this._bytes.Length : 0; }
        }

        /// <summary>
        /// Always null: the stand-in downloads no asset bundles.
        /// </summary>
        public AssetBundle assetBundle
        {
            get { return null; }
        }

        public override bool keepWaiting
        {
            get { return !this.isDone; }
        }

        public void Dispose()
        {
            this._bytes = null;
        }
    }
}
