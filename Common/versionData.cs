/*
 * Pairs the members inherited from baseinfo with a Data object describing a version: a version
 * string, a download URL, an id and a name.
 */
namespace Common
{
    public class versionData:baseinfo
    {
        private versionEntry data;
        public versionEntry Data
        {
            get { return data; }
            set { data = value; }
        }
    }

    /// <summary>
    /// Every field is a plain string with no parsing or checking, so a version number here cannot
    /// be compared numerically without converting it first.
    /// </summary>
    public class versionEntry
    {
        private string _version;
        private string _downUrl;
        private string _sub_id;
        private string _sub_name;
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// Kept as a raw string, not a Uri, so it is not checked to be a valid address when it is
        /// set.
        /// </summary>
        public string downUrl
        {
            get { return _downUrl; }
            set { _downUrl = value; }
        }
        public string sub_id
        {
            get { return _sub_id; }
            set { _sub_id = value; }
        }
        public string sub_name
        {
            get { return _sub_name; }
            set { _sub_name = value; }
        }
    }
}
