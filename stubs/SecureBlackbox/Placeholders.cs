// Stands in for SecureBlackbox units the project imports without using anything from them
// (SBTSPCommon, SBPKCS12, SBClient, SBConstants, SBXMLEnc, SBXAdES and the SecureBlackbox.* namespaces):
// one internal placeholder each, so that those using directives compile.
namespace SBTSPCommon { internal static class Placeholder { } }
namespace SBPKCS12 { internal static class Placeholder { } }
namespace SBClient { internal static class Placeholder { } }
namespace SBConstants { internal static class Placeholder { } }
namespace SBXMLEnc { internal static class Placeholder { } }
namespace SBXAdES { internal static class Placeholder { } }
namespace SecureBlackbox { internal static class Placeholder { } }
namespace SecureBlackbox.Base { internal static class Placeholder { } }
namespace SecureBlackbox.X509 { internal static class Placeholder { } }
namespace SecureBlackbox.PDF { internal static class Placeholder { } }
