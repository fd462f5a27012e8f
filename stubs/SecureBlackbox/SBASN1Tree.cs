// Stands in for SecureBlackbox's SBASN1Tree unit (an ASN.1 tag tree), written from the project's calls,
// on BouncyCastle's ASN.1 reader.
using System;
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.Asn1;

namespace SBASN1Tree
{
    public abstract class TElASN1CustomTag
    {
        internal static TElASN1CustomTag From(Asn1Encodable obj)
        {
            Asn1Object o = obj.ToAsn1Object();
            var constrained = new TElASN1ConstrainedTag();
            if (o is Asn1Sequence)
            {
                foreach (Asn1Encodable e in (Asn1Sequence)o) constrained.Fields.Add(From(e));
                return constrained;
            }
            if (o is Asn1Set)
            {
                foreach (Asn1Encodable e in (Asn1Set)o) constrained.Fields.Add(From(e));
                return constrained;
            }
            if (o is Asn1TaggedObject && ((Asn1TaggedObject)o).IsExplicit())
            {
                constrained.Fields.Add(From(((Asn1TaggedObject)o).GetExplicitBaseObject()));
                return constrained;
            }
            var simple = new TElASN1SimpleTag();
            simple.Content = SecureBlackboxStandIn.HashIds.ValueOctets(o.GetDerEncoded());
            return simple;
        }
    }

    /// <summary>A primitive tag; Content holds its value octets.</summary>
    public class TElASN1SimpleTag : TElASN1CustomTag
    {
        public byte[] Content { get; set; }
    }

    /// <summary>A constructed tag. A tag loaded from a stream holds the stream's top-level objects as its fields.</summary>
    public class TElASN1ConstrainedTag : TElASN1CustomTag
    {
        internal readonly List<TElASN1CustomTag> Fields = new List<TElASN1CustomTag>();

        public int Count
        {
            get { return Fields.Count; }
        }

        public TElASN1CustomTag GetField(int Index)
        {
            return Fields[Index];
        }

        /// <summary>Reads Count bytes of DER/BER objects; false when they do not parse.</summary>
        public bool LoadFromStream(Stream Stream, long Count)
        {
            Fields.Clear();
            try
            {
                byte[] data = SBX509.TElX509Certificate.ReadStream(Stream, Count);
                using (var reader = new Asn1InputStream(data))
                {
                    Asn1Object o;
                    while ((o = reader.ReadObject()) != null)
                        Fields.Add(From(o));
                }
                return Fields.Count > 0;
            }
            catch (Exception)
            {
                Fields.Clear();
                return false;
            }
        }
    }
}
