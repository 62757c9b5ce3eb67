/*
 * Holds one photo record as get/set properties: an id, full and thumbnail paths, a description, a
 * numeric photo type and the hid it belongs to. Only phototypeview derives a value, by turning the
 * numeric type into a display label.
 */
namespace BraleBex.Core.Model
{
	public class NewHousePhoto
	{
		private int _pid;
		private string _fullpath;
        private string _thumbfullpath;
        private string _photodesc;
		private int _phototype;
		private int _hid;

		public int pid
		{
			get { return _pid; }
			set { _pid = value; }
		}

		public string fullpath
		{
			get { return _fullpath; }
			set { _fullpath = value; }
		}

        public string thumbfullpath
        {
            get { return _thumbfullpath; }
            set { _thumbfullpath = value; }
        }

		public string photodesc
		{
			get { return _photodesc; }
			set { _photodesc = value; }
		}

		public int phototype
		{
			get { return _phototype; }
			set { _phototype = value; }
		}

		/// <summary>
		/// This is read-only and is computed on each get from phototype. For example, 2 gives "效果图"
		/// and 6 gives "户型图".
		/// </summary>
		public string phototypeview
		{
			get
            {
                switch (phototype)
                {
                    case 1:
                        return "实景图";

                    case 2:
                        return "效果图";

                    case 3:
                        return "位置图";

                    case 4:
                        return "配套图";

                    case 5:
                        return "样板间图";

                    case 6:
                        return "户型图";

                    // Any type outside 1 through 6, including the default 0 of an unset field,
                    // yields an empty label rather than an error.
                    default:
                        return string.Empty;
                }
			}
		}

		public int hid
		{
			get { return _hid; }
			set { _hid = value; }
		}
	}
}
