namespace EvnoTec.ZaldeLix.Internal
{
    /// <summary>
    /// An action offered on a recent document, known by its id.
    /// </summary>
    public class RecentDocumentAction
    {
        private readonly string m_id;

        public RecentDocumentAction(string id)
        {
            m_id = id;
        }

        public string Id
        {
            get { return m_id; }
        }
    }
}
