// Stands in for Infragistics.Shared.ResourceCustomizer (per-assembly replacement of UI strings in the
// Infragistics WinForms suite), written from the callers.
using System.Collections.Generic;

namespace Infragistics.Shared
{
    public class ResourceCustomizer
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public void SetCustomizedString(string resourceName, string customizedText)
        {
            if (customizedText == null) strings.Remove(resourceName);
            else strings[resourceName] = customizedText;
        }

        public string GetCustomizedString(string resourceName)
        {
            string text;
            return strings.TryGetValue(resourceName, out text) ? text : null;
        }

        public void ResetCustomizedString(string resourceName)
        {
            strings.Remove(resourceName);
        }

        /// <summary>The customized text, or <paramref name="defaultText"/> when none was set.</summary>
        internal string Get(string resourceName, string defaultText)
        {
            return GetCustomizedString(resourceName) ?? defaultText;
        }
    }
}
