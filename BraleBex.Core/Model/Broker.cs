/*
 * Holds one agent's shop data in twenty private fields, and each settable property reads or writes
 * its own field directly, with no checks or side effects. The one derived member is
 * includepicview, which reads includepic on every get and swaps in a default image path when it is
 * empty. Nothing here loads or saves the data, so callers fill and read the properties themselves.
 */
using System;
using BraleBex.Core.Model;
using System.Data.SqlClient;

namespace BraleBex.Core.Model
{
    /// <summary>
    /// Plain holder for an agent's shop page. No field has an initialiser, so strings start as null
    /// and dates as DateTime.MinValue until set.
    /// </summary>
    public class Broker
    {
        /// <summary>
        /// Each backing field is reached only through its property below. With no initialisers,
        /// uid, the two counts and views start at 0, and ischecked starts at false.
        /// </summary>
        private int _uid;
        private string _domainchar;
        private string _brokername;
        private string _logo;
        private string _topad;
        private string _includepic;
        private string _address;
        private string _tel;
        private string _qq;
        private string _email;
        private string _announcement;
        private string _jobinfo;
        private string _resume;
        private int _sellcount;
        private int _rentalcount;
        private int _views;
        private DateTime _datecreated;
        private DateTime _dateupdated;
        private bool _ischecked;
        private DateTime _perioddate;

        /// <summary>
        /// uid is stored as given, and nothing here checks that it is positive or unique.
        /// </summary>
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// domainchar is stored as given, with no check on its length or characters.
        /// </summary>
        public string domainchar
        {
            get { return _domainchar; }
            set { _domainchar = value; }
        }

        public string brokername
        {
            get { return _brokername; }
            set { _brokername = value; }
        }

        public string logo
        {
            get { return _logo; }
            set { _logo = value; }
        }

        public string topad
        {
            get { return _topad; }
            set { _topad = value; }
        }

        public string includepic
        {
            get { return _includepic; }
            set { _includepic = value; }
        }

        /// <summary>
        /// Read-only value for display. Only string.Empty switches to the default template's
        /// nopic.jpg. A null includepic, which is the field's starting value, is returned as null.
        /// </summary>
        public string includepicview
        {
            get
            {
                // The check is an ordinal string comparison, so a single space is not empty and is
                // returned unchanged instead of nopic.jpg.
                if (includepic == string.Empty) return "/broker/templates/default/nopic.jpg";
                return includepic;
            }
        }

        public string address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        public string qq
        {
            get { return _qq; }
            set { _qq = value; }
        }

        public string email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string announcement
        {
            get { return _announcement; }
            set { _announcement = value; }
        }

        public string jobinfo
        {
            get { return _jobinfo; }
            set { _jobinfo = value; }
        }

        public string resume
        {
            get { return _resume; }
            set { _resume = value; }
        }

        /// <summary>
        /// Stored as set. Nothing here counts the agent's listings.
        /// </summary>
        public int sellcount
        {
            get { return _sellcount; }
            set { _sellcount = value; }
        }

        /// <summary>
        /// Like sellcount, this is a stored number that the class never recalculates.
        /// </summary>
        public int rentalcount
        {
            get { return _rentalcount; }
            set { _rentalcount = value; }
        }

        /// <summary>
        /// A plain stored number. Nothing in this class increments it.
        /// </summary>
        public int views
        {
            get { return _views; }
            set { _views = value; }
        }

        public DateTime datecreated
        {
            get { return _datecreated; }
            set { _datecreated = value; }
        }

        /// <summary>
        /// dateupdated is independent of datecreated, and nothing here keeps it at or after
        /// datecreated.
        /// </summary>
        public DateTime dateupdated
        {
            get { return _dateupdated; }
            set { _dateupdated = value; }
        }

        /// <summary>
        /// ischecked is a plain flag, and setting it changes no other field.
        /// </summary>
        public bool ischecked
        {
            get { return _ischecked; }
            set { _ischecked = value; }
        }

        /// <summary>
        /// perioddate is a plain stored date, and no member here compares it with the current time
        /// or with ischecked.
        /// </summary>
        public DateTime perioddate
        {
            get { return _perioddate; }
            set { _perioddate = value; }
        }
    }
}
