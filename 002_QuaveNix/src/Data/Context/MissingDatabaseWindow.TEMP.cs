// TEMPORARY, for the lead to delete at merge: the real MissingDatabaseWindow comes from the start/App
// work; this lets QuaveNixDBConfiguration compile in the database worktree.
namespace QuaveNix
{
    public class MissingDatabaseWindow : System.Windows.Window
    {
        public MissingDatabaseWindow(bool isNewYear) { }
    }
}
