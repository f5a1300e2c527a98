// Stand-in for the SmartLocalization library: Ben10LoadingManager imports its namespace and uses
// nothing of it, so the namespace alone is here.
namespace SmartLocalization {
	internal static class NamespaceMarker {
	}
}
