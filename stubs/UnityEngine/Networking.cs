// Stands in for UnityEngine.Networking: there is no network here, so every request ends in a connection error one frame later.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError
        }

        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest();
        }

        public AsyncOperation SendWebRequest()
        {
            var op = new AsyncOperation();
            PlayerLoop.NextFrame(() =>
            {
                result = Result.ConnectionError;
                error = "Cannot resolve destination host";
                op.Complete();
            });
            return op;
        }
    }

    public class DownloadHandler
    {
        public string text
        {
            get { return ""; }
        }
    }
}
