// Stand-in for the Facebook SDK for Unity (Facebook.Unity): initialising, logging in and sharing a
// link each print a line and answer success to their callback at once.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult { string Error { get; } bool Cancelled { get; } }
    public interface IShareResult { string Error { get; } bool Cancelled { get; } }

    /// <summary>A success: no error, not cancelled.</summary>
    class Result : ILoginResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            Console.WriteLine("[Facebook] Init");
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            Console.WriteLine("[Facebook] LogIn " + string.Join(",", permissions));
            callback(new Result());
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL,
            FacebookDelegate<IShareResult> callback)
        {
            Console.WriteLine("[Facebook] ShareLink " + contentURL);
            callback(new Result());
        }
    }
}
