// Stands in for SecureBlackbox's SBX509Ext unit (certificate extensions), written from the project's calls:
// only the CRL distribution points are read, through BouncyCastle.
using System.Collections.Generic;
using Org.BouncyCastle.Asn1.X509;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace SBX509Ext
{
    public class TElCertificateExtensions
    {
        private readonly BcCert cert;
        private TElCRLDistributionPointsExtension crlDistributionPoints;

        internal TElCertificateExtensions(BcCert cert)
        {
            this.cert = cert;
        }

        public TElCRLDistributionPointsExtension CRLDistributionPoints
        {
            get
            {
                if (crlDistributionPoints == null)
                {
                    var points = new List<TElDistributionPoint>();
                    var ext = cert.GetExtensionValue(X509Extensions.CrlDistributionPoints);
                    if (ext != null)
                    {
                        var cdp = CrlDistPoint.GetInstance(Org.BouncyCastle.Asn1.Asn1Object.FromByteArray(ext.GetOctets()));
                        foreach (DistributionPoint dp in cdp.GetDistributionPoints())
                        {
                            var names = new List<TElGeneralName>();
                            if (dp.DistributionPointName != null && dp.DistributionPointName.Type == DistributionPointName.FullName)
                                foreach (GeneralName gn in GeneralNames.GetInstance(dp.DistributionPointName.Name).GetNames())
                                    names.Add(new TElGeneralName(gn));
                            points.Add(new TElDistributionPoint(new TElGeneralNames(names)));
                        }
                    }
                    crlDistributionPoints = new TElCRLDistributionPointsExtension(points);
                }
                return crlDistributionPoints;
            }
        }
    }

    public class TElCRLDistributionPointsExtension
    {
        private readonly List<TElDistributionPoint> points;

        internal TElCRLDistributionPointsExtension(List<TElDistributionPoint> points)
        {
            this.points = points;
        }

        public int Count { get { return points.Count; } }

        public TElDistributionPoint get_DistributionPoints(int Index)
        {
            return points[Index];
        }
    }

    public class TElDistributionPoint
    {
        internal TElDistributionPoint(TElGeneralNames name)
        {
            Name = name;
        }

        public TElGeneralNames Name { get; private set; }
    }

    public class TElGeneralNames
    {
        private readonly List<TElGeneralName> names;

        internal TElGeneralNames(List<TElGeneralName> names)
        {
            this.names = names;
        }

        public int Count { get { return names.Count; } }

        public TElGeneralName get_Names(int Index)
        {
            return names[Index];
        }
    }

    public class TElGeneralName
    {
        private readonly GeneralName name;

        internal TElGeneralName(GeneralName name)
        {
            this.name = name;
        }

        /// <summary>The URI of a uniformResourceIdentifier name, empty for other kinds.</summary>
        public string UniformResourceIdentifier
        {
            get { return name.TagNo == GeneralName.UniformResourceIdentifier ? name.Name.ToString() : string.Empty; }
        }
    }
}
