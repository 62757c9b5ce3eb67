/*
 * Serializable holder of house listing counts: new houses for yesterday, the week, the month and
 * in total, rental and sale counts split into person and agent, plus hiring and buying counts.
 * Every stored count starts at 0. The rental and sale totals are not stored. Each read sums them
 * from their two parts, so they always match those parts.
 */
using System;

namespace BraleBex.Core.Model
{
    [Serializable]
    public class HouseStat
    {
        private int _yesterdayhousecount = 0;
        public int YesterdayHouseCount
        {
            get { return _yesterdayhousecount; }
            set { _yesterdayhousecount = value; }
        }

        private int _weekhousecount = 0;
        public int WeekHouseCount
        {
            get { return _weekhousecount; }
            set { _weekhousecount = value; }
        }

        private int _monthhousecount = 0;
        public int MonthHouseCount
        {
            get { return _monthhousecount; }
            set { _monthhousecount = value; }
        }

        private int _totalhousecount = 0;
        public int TotalHouseCount
        {
            get { return _totalhousecount; }
            set { _totalhousecount = value; }
        }

        private int _personrentalhousecount = 0;
        public int PersonRentalHouseCount
        {
            get { return _personrentalhousecount; }
            set { _personrentalhousecount = value; }
        }

        private int _agentrentalhousecount = 0;
        public int AgentRentalHouseCount
        {
            get { return _agentrentalhousecount; }
            set { _agentrentalhousecount = value; }
        }

        /// <summary>
        /// Read-only, so the only way to change it is through its two parts; for example, 3 agent
        /// and 5 person rental listings give 8.
        /// </summary>
        public int RentalHouseCount
        {
            get { return AgentRentalHouseCount + PersonRentalHouseCount; }
        }

        private int _personsellhousecount = 0;
        public int PersonSellHouseCount
        {
            get { return _personsellhousecount; }
            set { _personsellhousecount = value; }
        }

        private int _agentsellhousecount = 0;
        public int AgentSellHouseCount
        {
            get { return _agentsellhousecount; }
            set { _agentsellhousecount = value; }
        }

        /// <summary>
        /// Summed the same way as RentalHouseCount from the agent and person sale counts; for
        /// example, 2 and 0 give 2.
        /// </summary>
        public int SellHouseCount
        {
            get { return AgentSellHouseCount + PersonSellHouseCount; }
        }

        /// <summary>
        /// No total is derived from this count or from BuyHouseCount; each is set on its own.
        /// </summary>
        private int _hiringhousecount = 0;
        public int HiringHouseCount
        {
            get { return _hiringhousecount; }
            set { _hiringhousecount = value; }
        }

        private int _buyhousecount = 0;
        public int BuyHouseCount
        {
            get { return _buyhousecount; }
            set { _buyhousecount = value; }
        }
    }
}
