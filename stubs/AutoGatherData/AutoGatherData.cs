// Stand-in for the usage-data uploader that the editor (007) starts after it stores a new scene:
// it uploads the EB_RecordForWeb rows to the maker's site, a service that is not rebuilt here.
// Start() sends nothing; the rows stay in the database.
namespace Elderel.Core.Command
{
    public static class AutoGatherData
    {
        public static void Start()
        {
        }
    }
}
