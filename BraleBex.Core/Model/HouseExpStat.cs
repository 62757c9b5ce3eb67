/*
 * Holds nine integer counters in three groups: rental counts by number of rooms, sale counts over
 * three-, six- and twelve-month spans, and counts by property kind (residential, shop, villa).
 * Each counter is a private field set to 0 behind a plain get/set property, so an instance that
 * was never filled reports zeros rather than failing.
 */
namespace BraleBex.Core.Model
{
    /// <summary>
    /// HouseExpStat
    /// </summary>
    public class HouseExpStat
    {
        /// <summary>
        /// The explicit = 0 matches the int default, so removing it would change nothing.
        /// </summary>
        private int _rentalstatforoneroom=0;

        /// <summary>
        /// 一室出租数
        /// </summary>
        public int RentalStatForOneRoom
        {
            get { return _rentalstatforoneroom; }
            set { _rentalstatforoneroom = value; }
        }
        private int _rentalstatfortworoom = 0;

        /// <summary>
        /// 两室出租数
        /// </summary>
        public int RentalStatForTwoRoom
        {
            get { return _rentalstatfortworoom; }
            set { _rentalstatfortworoom = value; }
        }
        private int _rentalstatforthreeroom = 0;

        /// <summary>
        /// 三室一厅出租数
        /// </summary>
        public int RentalStatForThreeRoom
        {
            get { return _rentalstatforthreeroom; }
            set { _rentalstatforthreeroom = value; }
        }

        /// <summary>
        /// The three sale spans are stored independently; nothing here requires the three-month
        /// figure to be at most the six-month or one-year figure.
        /// </summary>
        private int _sellstatforthreemonth = 0;
        /// <summary>
        /// 三个月出售统计
        /// </summary>
        public int SellStatForThreeMonth
        {
            get { return _sellstatforthreemonth; }
            set { _sellstatforthreemonth = value; }
        }
        private int _sellstatforsixmonth = 0;

        /// <summary>
        /// 半年出售统计
        /// </summary>
        public int SellStatForSixMonth
        {
            get { return _sellstatforsixmonth; }
            set { _sellstatforsixmonth = value; }
        }
        private int _sellstatforoneyear = 0;

        /// <summary>
        /// 一年出售统计
        /// </summary>
        public int SellStatForOneYear
        {
            get { return _sellstatforoneyear; }
            set { _sellstatforoneyear = value; }
        }
        /// <summary>
        /// The three property-kind counts are not summed or checked against the rental or sale
        /// counts.
        /// </summary>
        private  int _zhuzhaistat = 0;

        /// <summary>
        /// 住宅统计
        /// </summary>
        public int ZhuzhaiStat
        {
            get { return _zhuzhaistat; }
            set { _zhuzhaistat = value; }
        }
        private  int _shangpustat = 0;

        /// <summary>
        /// 商铺统计
        /// </summary>
        public int ShangpuStat
        {
            get { return _shangpustat; }
            set { _shangpustat = value; }
        }
        private  int _bieshustat = 0;

        /// <summary>
        /// 别墅统计
        /// </summary>
        public int BieshuStat
        {
            get { return _bieshustat; }
            set { _bieshustat = value; }
        }

    }
}
