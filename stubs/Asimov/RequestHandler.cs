// Stand-in for Torritix.Asimov.FrameworkCore.RequestHandler, the maker's URI request dispatch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torritix.Asimov.FrameworkCore.RequestHandler
{
    /// <summary>
    /// Gives the handler of a URI scheme.
    /// </summary>
    public interface IUriPathHandlerFactory
    {
        /// <summary>
        /// Gets the handler of a scheme.
        /// </summary>
        IUriPathHandler GetUriPathHandler(string schema);
    }

    /// <summary>
    /// Handles a request URI.
    /// </summary>
    public interface IUriPathHandler
    {
        /// <summary>
        /// Handles the URI and returns its result.
        /// </summary>
        object Handle(Uri uri);
    }

    /// <summary>
    /// Handles "scheme:Method?name=value&amp;..." by calling that public method of a new T with the query's values.
    /// </summary>
    public class UriPathHandler<T> : IUriPathHandler where T : new()
    {
        /// <summary>
        /// Calls the method that the URI's path names and returns its result.
        /// </summary>
        public object Handle(Uri uri)
        {
            MethodInfo method = typeof(T).GetMethod(uri.AbsolutePath, BindingFlags.Public | BindingFlags.Instance);
            if (method == null)
            {
                throw new ArgumentException("'" + uri.AbsolutePath + "' is not a method of '" + typeof(T).FullName + "'");
            }

            Dictionary<string, string> query = uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : "");
            object[] arguments = method.GetParameters().Select(parameter => query.TryGetValue(parameter.Name, out string value)
                ? value
                : throw new ArgumentException("'" + uri + "' has no value for '" + parameter.Name + "'")).ToArray<object>();

            return method.Invoke(new T(), arguments);
        }
    }
}
