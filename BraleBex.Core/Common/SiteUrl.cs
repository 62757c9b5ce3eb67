/*
 * A plain data holder with five string properties: Name, Description, Path, Pattern and ToPage.
 * Each is backed by a private field that starts as an empty string, so reading one before it is
 * set gives "" rather than null. Values are stored exactly as assigned, with no checking or
 * conversion.
 */
using System.Web;

namespace BraleBex.Core.Common
{
    public class SiteUrl
    {
        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _description = string.Empty;
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _path = string.Empty;
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        private string _pattern = string.Empty;
        public string Pattern
        {
            get { return _pattern; }
            set { _pattern = value; }
        }

        private string _topage = string.Empty;
        public string ToPage
        {
            get { return _topage; }
            set { _topage = value; }
        }
    }
}
