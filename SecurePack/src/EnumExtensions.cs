using System;
using System.ComponentModel;

namespace SecurePack
{
    /// <summary>
    /// Rozšíření výčtů.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Vrátí text atributu [Description] hodnoty výčtu, bez něj jméno hodnoty.
        /// </summary>
        public static string ToStringDescription(this Enum value)
        {
            string name = value.ToString();
            var field = value.GetType().GetField(name);
            if (field != null)
            {
                var attrs = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attrs.Length > 0)
                    return attrs[0].Description;
            }
            return name;
        }
    }
}
