// Stands in for the OpenOffice/LibreOffice CLI-UNO bridge (cli_basetypes, cli_uretypes, cli_oootypes,
// cli_cppuhelper): uno.util.Bootstrap and the unoidl.com.sun.star members the project calls. Loading a
// document records it; storing it through a PDF export filter hands the rendering to LibreOffice's
// headless converter (LibreOfficeHeadless.Soffice).
using System;
using System.IO;

namespace uno
{
    /// <summary>UNO's typed value holder.</summary>
    public struct Any
    {
        private Type type;
        private object value;

        public Any(object value)
        {
            this.type = value == null ? typeof(void) : value.GetType();
            this.value = value;
        }

        public void setValue(Type type, object value)
        {
            this.type = type;
            this.value = value;
        }

        public Type Type { get { return type; } }
        public object Value { get { return value; } }
    }
}

namespace uno.util
{
    public static class Bootstrap
    {
        /// <summary>
        /// Gives the context of an office process. The office here is LibreOffice started headless for
        /// each export, so the context holds no connection.
        /// </summary>
        public static unoidl.com.sun.star.uno.XComponentContext bootstrap()
        {
            return new unoidl.com.sun.star.uno.ComponentContext();
        }
    }
}

namespace unoidl.com.sun.star.uno
{
    public interface XComponentContext
    {
        lang.XMultiServiceFactory getServiceManager();
    }

    internal sealed class ComponentContext : XComponentContext
    {
        public lang.XMultiServiceFactory getServiceManager()
        {
            return new ServiceManager();
        }
    }

    internal sealed class ServiceManager : lang.XMultiServiceFactory
    {
        public object createInstance(string serviceName)
        {
            if (serviceName == "com.sun.star.frame.Desktop")
                return new frame.Desktop();
            throw new lang.ServiceNotRegisteredException(serviceName);
        }
    }
}

namespace unoidl.com.sun.star.lang
{
    public interface XMultiServiceFactory
    {
        object createInstance(string serviceName);
    }

    public interface XComponent
    {
        void dispose();
    }

    public class ServiceNotRegisteredException : Exception
    {
        public ServiceNotRegisteredException(string service) : base("Service not registered: " + service) { }
    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class DisposedException : Exception
    {
        public DisposedException() : base("The document has been disposed.") { }
    }
}

namespace unoidl.com.sun.star.beans
{
    public class PropertyValue
    {
        public string Name;
        public int Handle;
        public global::uno.Any Value;
    }
}

namespace unoidl.com.sun.star.frame
{
    public interface XComponentLoader
    {
        lang.XComponent loadComponentFromURL(string url, string targetFrameName, int searchFlags, beans.PropertyValue[] arguments);
    }

    public interface XDesktop
    {
        bool terminate();
    }

    public interface XStorable
    {
        void storeToURL(string url, beans.PropertyValue[] arguments);
    }

    internal sealed class Desktop : XComponentLoader, XDesktop
    {
        public lang.XComponent loadComponentFromURL(string url, string targetFrameName, int searchFlags, beans.PropertyValue[] arguments)
        {
            string path = FileUrl.ToPath(url);
            if (!File.Exists(path))
                throw new lang.IllegalArgumentException("Unsupported URL <" + url + ">: file not found");
            return new Document(path);
        }

        public bool terminate()
        {
            // Each export runs its own headless office, which has ended already.
            return true;
        }
    }

    internal sealed class Document : lang.XComponent, XStorable
    {
        private string path;

        internal Document(string path)
        {
            this.path = path;
        }

        public void dispose()
        {
            path = null;
        }

        public void storeToURL(string url, beans.PropertyValue[] arguments)
        {
            if (path == null)
                throw new lang.DisposedException();
            string filter = null;
            foreach (beans.PropertyValue p in arguments ?? new beans.PropertyValue[0])
                if (p != null && p.Name == "FilterName")
                    filter = p.Value.Value as string;
            // Only the PDF export filters are called; LibreOffice picks the one matching the document.
            if (filter == null || !filter.EndsWith("_pdf_Export"))
                throw new IOException("Filter not supported by this office: " + filter);
            LibreOfficeHeadless.Soffice.ConvertToPdf(path, FileUrl.ToPath(url), false);
        }
    }

    internal static class FileUrl
    {
        /// <summary>file:///C:/x or file:////tmp/x (callers prefix "file:///" to a local path).</summary>
        internal static string ToPath(string url)
        {
            if (url == null || !url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                throw new lang.IllegalArgumentException("Unsupported URL <" + url + ">");
            string rest = url.Substring(5).TrimStart('/');
            if (rest.Length > 1 && rest[1] == ':')
                return rest.Replace('/', Path.DirectorySeparatorChar);
            return Path.DirectorySeparatorChar == '/' ? "/" + rest : rest.Replace('/', '\\');
        }
    }
}
