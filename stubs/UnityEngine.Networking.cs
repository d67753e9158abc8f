// Stands in for Unity's UnityEngine.Networking: downloads a URL (http:// or file://) into a file.
using System;
using System.Net;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        public const string kHttpVerbGET = "GET";

        public enum Result
        {
            Success,
            ConnectionError
        }

        public DownloadHandlerFile downloadHandler;
        public Result result;
        private string url;

        /// <summary>
        /// The method is ignored here; Unity sends the verb given.
        /// </summary>
        public UnityWebRequest(string url, string method)
        {
            this.url = url;
        }

        // Downloads at once; the coroutine that yields it goes on when it is done.
        public UnityWebRequest SendWebRequest()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, downloadHandler.path);
                }
                result = Result.Success;
            }
            catch (Exception)
            {
                result = Result.ConnectionError;
            }
            return this;
        }
    }

    public class DownloadHandlerFile
    {
        public string path;

        public DownloadHandlerFile(string path)
        {
            this.path = path;
        }
    }
}
