using System;
using System.IO;
using System.Text;

namespace SecurePack
{
    /// <summary>
    /// Práce se zástupci (.lnk) souborů.
    /// </summary>
    public static class FileUtils2
    {
        /// <summary>
        /// Zda jde o zástupce Windows (.lnk).
        /// </summary>
        public static bool IsLink(string path)
        {
            return !string.IsNullOrEmpty(path)
                   && string.Equals(Path.GetExtension(path), ".lnk", StringComparison.OrdinalIgnoreCase)
                   && File.Exists(path);
        }

        /// <summary>
        /// Vrátí cestu, na kterou zástupce ukazuje (LocalBasePath ze struktury LinkInfo formátu
        /// Shell Link). Když ji nelze přečíst, vrátí cestu k zástupci samotnému.
        /// </summary>
        public static string GetShortcutTarget(string path)
        {
            try
            {
                byte[] data = File.ReadAllBytes(path);
                // Hlavička: HeaderSize (0x4C), LinkFlags na offsetu 0x14.
                if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
                    return path;
                int flags = BitConverter.ToInt32(data, 0x14);
                int pos = 0x4C;
                const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2;
                if ((flags & HasLinkTargetIDList) != 0)
                    pos += 2 + BitConverter.ToUInt16(data, pos);
                if ((flags & HasLinkInfo) == 0)
                    return path;

                int linkInfo = pos;
                int linkInfoFlags = BitConverter.ToInt32(data, linkInfo + 8);
                const int VolumeIDAndLocalBasePath = 0x1;
                if ((linkInfoFlags & VolumeIDAndLocalBasePath) == 0)
                    return path;
                int start = linkInfo + BitConverter.ToInt32(data, linkInfo + 16);
                int end = start;
                while (end < data.Length && data[end] != 0)
                    end++;
                string target = Encoding.Default.GetString(data, start, end - start);
                return string.IsNullOrEmpty(target) ? path : target;
            }
            catch (Exception)
            {
                return path;
            }
        }
    }
}
