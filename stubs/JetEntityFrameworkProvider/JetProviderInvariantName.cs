// Replacement of JetEntityFrameworkProvider handing on to System.Data.SQLite, written for this project.
// The provider invariant name under which EF6 knows the Jet provider (QuaveNixDBConfiguration keys its
// execution strategy on it; App.config registers JetProviderServices and JetProviderFactory under it).
namespace JetEntityFrameworkProvider
{
    public static class JetProviderInvariantName
    {
        public const string Name = "JetEntityFrameworkProvider";
    }
}
