/*
 * Pairs a ResultType with two counts, Indexed and Total, for one kind of search result.
 */
namespace PELDEBEX.ServerCluster.Search
{
    public enum ResultType
    {
        Category,
        Media,
        News,
        Docment,
        Event,
        Message,
        Discussion,
        Comment,
        Normal,
        Article
    }

    public class IndexStatus
    {
        public ResultType Type { get; set; }

        public int Indexed { get; set; }

        public int Total { get; set; }
    }
}
