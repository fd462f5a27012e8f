// Stands in for SecureBlackbox's SBHashFunction unit (incremental hashing by algorithm id), written from
// the project's calls, over .NET hash algorithms.
using System;
using System.Security.Cryptography;

namespace SBHashFunction
{
    public class TElHashFunction
    {
        private readonly HashAlgorithm hash;

        /// <summary>Algorithm ids: SHA1 0x7101, SHA256 0x7104, SHA384 0x7105, SHA512 0x7106.</summary>
        public TElHashFunction(int Algorithm)
        {
            hash = SecureBlackboxStandIn.HashIds.CreateNet(Algorithm);
        }

        public void Update(byte[] Buffer, int StartIndex, int Count)
        {
            hash.TransformBlock(Buffer, StartIndex, Count, null, 0);
        }

        public void Update(byte[] Buffer)
        {
            Update(Buffer, 0, Buffer.Length);
        }

        public byte[] Finish()
        {
            hash.TransformFinalBlock(new byte[0], 0, 0);
            return hash.Hash;
        }
    }
}
