/*
 * Carries progress for one file of a batch: its path, its position and a derived percentage.
 */
using System;

namespace SecurePackLibrary
{
	public class MultipleActionProgressEventArgs : EventArgs
	{
		protected string filePath;
		protected int fileCount;
		protected int fileIndex;
		public MultipleActionProgressEventArgs(string filePath, int fileCount, int fileIndex)
		{
			this.filePath = filePath;
			this.fileCount = fileCount;
			this.fileIndex = fileIndex;
		}
		public string FilePath
		{
			get
			{
				return filePath;
			}
		}
		public int FileCount
		{
			get
			{
				return fileCount;
			}
		}
		public int FileIndex
		{
			get
			{
				return fileIndex;
			}
		}
		public int Percent
		{
			get
			{
				// A one-file batch always shows 20. Otherwise integer division applies, e.g. index
				// 3 of 8 gives 300/8 = 37, and the result is clamped to 0..100, so index 9 of 8
				// shows 100 and a zero count shows 0.
				int res = fileCount == 1 ? 20 : fileCount != 0 ? fileIndex * 100 / fileCount : 0;

				if (res < 0)
				{
					res = 0;
				}

				if (res > 100)
				{
					res = 100;
				}

				return res;
			}
		}
	}
}
