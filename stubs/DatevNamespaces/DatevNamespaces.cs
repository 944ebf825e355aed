// Stand-in for the namespaces Datev.Sdd.Data.ClientInterfaces (DATEV's client interfaces) and
// MyPhoneCRMIntegration (the phone's CRM integration) that DatevCtiBuddyLib's usings name. Nothing
// in them is called; an empty namespace leaves nothing in metadata, so each holds one internal
// placeholder type to exist for the compiler.

namespace Datev.Sdd.Data.ClientInterfaces
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace MyPhoneCRMIntegration
{
    internal static class NamespacePlaceholder
    {
    }
}
