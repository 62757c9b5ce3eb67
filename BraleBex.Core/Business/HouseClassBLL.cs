using System.Data.SqlClient;

using BraleBex.Core.Common;
using BraleBex.Core.Factory;
using BraleBex.Core.Model;

namespace BraleBex.Core.Business
{
    /// <summary>
    /// 房屋类别业务类
    /// </summary>
    public class HouseClassBLL
    {
    }
}
