// Part of the stand-in for Infragistics.Win: keeps a control's Appearance applied when it or its values change.
using System;

namespace Infragistics.Win
{
    internal static class AppearanceBinding
    {
        /// <summary>Replaces <paramref name="field"/> with <paramref name="value"/> and re-applies on each change.</summary>
        public static void Rebind(ref Appearance field, Appearance value, Action apply)
        {
            if (value == null) value = new Appearance();
            if (field != null) field.Changed -= apply;
            field = value;
            value.Changed += apply;
            apply();
        }
    }
}
