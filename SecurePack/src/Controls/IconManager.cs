using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SecurePack.Controls
{
    /// <summary>
    /// Plní dvojici seznamů ikon (malé a velké) ikonami souborů podle jejich přípony.
    /// </summary>
    public class IconManager
    {
        private readonly ImageList m_SmallImageList;
        private readonly ImageList m_LargeImageList;
        private readonly Dictionary<string, int> m_IndexByExtension = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public IconManager(ImageList smallImageList, ImageList largeImageList)
        {
            m_SmallImageList = smallImageList;
            m_LargeImageList = largeImageList;
        }

        /// <summary>
        /// Přidá ikonu souboru do obou seznamů a vrátí její index. Soubory se stejnou příponou
        /// sdílejí jednu ikonu.
        /// </summary>
        public int AddFileIcon2(string path)
        {
            string extension = Path.GetExtension(path) ?? string.Empty;
            int index;
            if (m_IndexByExtension.TryGetValue(extension, out index))
                return index;

            Icon icon = null;
            try
            {
                icon = Icon.ExtractAssociatedIcon(path);
            }
            catch (Exception)
            {
                // Bez ikony asociované v systému se použije obecná ikona.
            }
            if (icon == null)
                icon = SystemIcons.WinLogo;

            using (Bitmap bitmap = icon.ToBitmap())
            {
                m_SmallImageList.Images.Add(new Bitmap(bitmap, m_SmallImageList.ImageSize));
                m_LargeImageList.Images.Add(new Bitmap(bitmap, m_LargeImageList.ImageSize));
            }
            index = m_SmallImageList.Images.Count - 1;
            m_IndexByExtension[extension] = index;
            return index;
        }

        /// <summary>
        /// Vyprázdní oba seznamy ikon.
        /// </summary>
        public void ClearLists()
        {
            m_SmallImageList.Images.Clear();
            m_LargeImageList.Images.Clear();
            m_IndexByExtension.Clear();
        }
    }
}
