/*
 * Carries five per-member listing counters, one of which is a 30-day total, each a private int
 * starting at 0 behind a get/set property with no checks.
 */
namespace BraleBex.Core.Model
{
    public class MemberStat
    {
        /// <summary>
        /// All fields start at 0, so a member with no listings reads as zeros, and MonthHouseCount
        /// is not derived from the other four counts here.
        /// </summary>
        private int _rentalhousecount = 0;
        private int _sellhousecount = 0;
        private int _hiringhousecount = 0;
        private int _buyhousecount = 0;
        private int _monthhouseCount = 0;

        /// <summary>
        /// 会员的出租住宅数
        /// </summary>
        public int RentalHouseCount
        {
            get { return _rentalhousecount; }
            set { _rentalhousecount = value; }
        }

        /// <summary>
        /// 会员的出售住宅数
        /// </summary>
        public int SellHouseCount
        {
            get { return _sellhousecount; }
            set { _sellhousecount = value; }
        }

        /// <summary>
        /// 会员的出租求租数
        /// </summary>
        public int HiringHouseCount
        {
            get { return _hiringhousecount; }
            set { _hiringhousecount = value; }
        }

        /// <summary>
        /// 会员的购买住宅数
        /// </summary>
        public int BuyHouseCount
        {
            get { return _buyhousecount; }
            set { _buyhousecount = value; }
        }

        /// <summary>
        /// 会员的30天发布的住宅数量
        /// </summary>
        public int MonthHouseCount
        {
            get { return _monthhouseCount; }
            set { _monthhouseCount = value; }
        }

    }
}
