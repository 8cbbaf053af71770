// A stand-in for the Unity engine: the members the scripts call. UnityWebRequest does real HTTP.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        /* runs the coroutine to its end */
        public void StartCoroutine(IEnumerator routine)
        {
            // Each yielded value, a wait included, is passed over at once. Unity instead resumes
            // the coroutine on later frames.
            while (routine.MoveNext())
            {
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // Gives the host machine name, unlike Unity, which gives a device identifier.
            get { return Environment.MachineName; }
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        /* a test may set IPhonePlayer */
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
    }

    /* no Android device here */
    public class AndroidJavaObject
    {
        public T Call<T>(string methodName, params object[] args)
        {
            throw new NotSupportedException();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new NotSupportedException();
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new NotSupportedException();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        internal byte[] data = new byte[0];

        public string text
        {
            get { return Encoding.UTF8.GetString(data); }
        }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();

        string url, method;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public bool isNetworkError, isHttpError;

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        /* waits for the answer; a failure sets isNetworkError or isHttpError */
        public object SendWebRequest()
        {
            var request = new HttpRequestMessage(new HttpMethod(method), url);
            request.Content = new ByteArrayContent(uploadHandler.data);
            foreach (var header in headers)
            {
                request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            try
            {
                var response = client.Send(request);
                isHttpError = !response.IsSuccessStatusCode;
                downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
            }
            catch (HttpRequestException)
            {
                isNetworkError = true;
            }
            // Returns null, unlike Unity, which returns an async operation that a coroutine can
            // yield on.
            return null;
        }
    }
}
