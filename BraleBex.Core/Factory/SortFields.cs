namespace BraleBex.Core.Factory
{
    /// <summary>
    /// 房源列表的排序字段 (字段名即列名)
    /// </summary>
    public enum HouseSortField
    {
        hid
    }

    /// <summary>
    /// 代理列表的排序字段 (字段名即列名)
    /// </summary>
    public enum AgentSortField
    {
        dateupdated
    }
}
