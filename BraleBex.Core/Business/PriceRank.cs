/*
 * Holds two fixed tables of price bands, one for rentals and one for sales. The static constructor
 * builds them once, and every caller shares them. Each band has an id, a display label and a lower
 * and upper bound. Each lookup scans one table for a matching id and returns null when none
 * matches. The list getters return the shared instances themselves, so a change a caller makes to
 * a list is seen by every other caller.
 */
using System.Collections.Generic;
using System.Web;

namespace BraleBex.Core.Business
{
    public class PriceRank
    {
        private int _rankid = 0;
        private string _rankdesc = string.Empty;
        private int _minprice = 0;
        private int _maxprice = 0;
        private static List<PriceRank> _rentalRanks = null;
        private static List<PriceRank> _sellRanks = null;

        static PriceRank()
        {
            if (_rentalRanks == null)
            {
                _rentalRanks = new List<PriceRank>();

                // Rental bounds are in yuan per month, and the bands overlap: id 2 (0 to 500)
                // covers both id 1 and id 3, so a price of 300 falls in ids 2 and 3.
                _rentalRanks.Add(new PriceRank(1, "200元/月以下", 0, 200));
                _rentalRanks.Add(new PriceRank(2, "500元/月以下", 0, 500));
                _rentalRanks.Add(new PriceRank(3, "200-500元/月", 200, 500));
                _rentalRanks.Add(new PriceRank(4, "500-1000元/月", 500, 1000));
                _rentalRanks.Add(new PriceRank(5, "1000-2000元/月", 1000, 2000));
                _rentalRanks.Add(new PriceRank(6, "2000-3000元/月", 2000, 3000));
                _rentalRanks.Add(new PriceRank(7, "3000-5000元/月", 3000, 5000));
                _rentalRanks.Add(new PriceRank(8, "5000元/月以上", 5000, 9999999));
            }

            if (_sellRanks == null)
            {
                _sellRanks = new List<PriceRank>();

                // As the labels show, sale bounds count units of ten thousand yuan, so id 3 spans
                // 30 to 50, which is 300,000 to 500,000 yuan.
                _sellRanks.Add(new PriceRank(1, "10万元以下", 0, 10));
                _sellRanks.Add(new PriceRank(2, "10-30万元", 10, 30));
                _sellRanks.Add(new PriceRank(3, "30-50万元", 30, 50));
                _sellRanks.Add(new PriceRank(4, "50-100万元", 50, 100));
                _sellRanks.Add(new PriceRank(5, "100-200万元", 100, 200));
                _sellRanks.Add(new PriceRank(6, "200万元以上", 200, 999999));
            }
        }

        public PriceRank(int id, string desc, int min, int max)
        {
            this.RankId = id;
            this.RankDesc = desc;
            this.MinPrice = min;
            this.MaxPrice = max;
        }

        public static List<PriceRank> GetRentalPriceRanks()
        {
            return _rentalRanks;
        }

        /// <summary>
        /// Returns the first rental band whose id matches, or null for an id not in the table, such
        /// as 0 or 9.
        /// </summary>
        public static PriceRank GetRentalRankDetail(int rankid)
        {
            foreach (PriceRank v in _rentalRanks)
            {
                if (v.RankId == rankid) return v;
            }
            return null;
        }

        public static List<PriceRank> GetSellPriceRanks()
        {
            return _sellRanks;
        }

        public static PriceRank GetSellRankDetail(int rankid)
        {
            foreach (PriceRank v in _sellRanks)
            {
                if (v.RankId == rankid) return v;
            }
            return null;
        }

        public int RankId
        {
            get { return _rankid; }
            set { _rankid = value; }
        }

        public string RankDesc
        {
            get { return _rankdesc; }
            set { _rankdesc = value; }
        }

        public int MinPrice
        {
            get { return _minprice; }
            set { _minprice = value; }
        }

        public int MaxPrice
        {
            get { return _maxprice; }
            set { _maxprice = value; }
        }
    }
}
