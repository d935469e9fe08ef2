// Stand-in for UnityEngine.WWW (Unity's legacy web request), for the file:// URLs the game opens: done at once;
// error is null when the file exists, else an error text.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// A request for a URL, finished as soon as it is made.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Opens a URL: a file:// URL is looked up on disk; other schemes are not reachable here.
        /// </summary>
        public WWW(string _url)
        {
            if (!_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                error = "Cannot connect to destination host";
            }
            else if (!File.Exists(_url.Substring("file://".Length)))
            {
                error = "Couldn't open file " + _url.Substring("file://".Length);
            }
        }

        /// <summary>Always true: the request finishes when made.</summary>
        public bool isDone => true;

        /// <summary>Null on success, else what went wrong.</summary>
        public string error { get; }

        /// <summary>Never waits.</summary>
        public override bool keepWaiting => false;

        /// <summary>Nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
