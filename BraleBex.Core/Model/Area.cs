/*
 * Holds one area record, made of an id, a name and an ordering number, each a plain get/set
 * property over a private field.
 */
namespace BraleBex.Core.Model
{
    /// <summary>
    /// Area
    /// </summary>
    public class Area
    {
        private int _aid;
        private string _name;
        private int _orderno;
        /// <summary>
        /// 地区Id
        /// </summary>
        public int aid
        {
            get { return _aid; }
            set { _aid = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// orderno has no summary, and the class itself does no sorting by it.
        /// </summary>
        public int orderno
        {
            get { return _orderno; }
            set { _orderno = value; }
        }

    }
}
