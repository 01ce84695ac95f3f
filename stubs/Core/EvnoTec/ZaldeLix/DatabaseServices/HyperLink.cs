// Stand-in for the host's drawing database: a hyperlink attached to an entity.
namespace EvnoTec.ZaldeLix.DatabaseServices
{
    public class HyperLink
    {
        public HyperLink()
        {
        }

        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public string SubLocation { get; set; } = "";

        /// <summary>
        /// The description when there is one, else the name.
        /// </summary>
        public string DisplayString
        {
            get { return string.IsNullOrEmpty(Description) ? Name : Description; }
        }
    }
}
