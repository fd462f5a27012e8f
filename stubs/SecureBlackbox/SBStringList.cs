// Stands in for SecureBlackbox's SBStringList unit (a string list), written from the project's calls.
using System.Collections;

namespace SBStringList
{
    /// <summary>A list of strings; BeginUpdate/EndUpdate bracket a batch of changes.</summary>
    public class TElStringList : ArrayList
    {
        internal int UpdateLevel;

        public void BeginUpdate()
        {
            UpdateLevel++;
        }

        public void EndUpdate()
        {
            if (UpdateLevel > 0) UpdateLevel--;
        }
    }
}
